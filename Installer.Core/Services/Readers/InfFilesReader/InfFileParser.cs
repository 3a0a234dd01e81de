/*
 * Turns one INF file into an InfFile, or a DisplayInfFile when its Class is Display. ReadSections
 * first splits the text into case-insensitive sections, and every other helper works on that
 * dictionary, so it must run first. The parser then reads [Version] fields, resolves %token%
 * references through [Strings], and collects hardware IDs from the model sections that
 * [Manufacturer] lists. IndexOutsideQuotes decides where comments, keys and commas split, and
 * Unquote strips the quotes afterwards. Any exception while reading or parsing is logged and
 * yields null rather than a partial result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.Readers.InfFilesReader
{
    /// <summary>
    /// Plain-text INF parser: [Version] (Class, Provider, DriverVer, CatalogFile), [Manufacturer] and its model
    /// sections (undecorated and every decorated one listed, e.g. Models.NTamd64), [DestinationDirs] and
    /// [Strings].
    /// </summary>
    public class InfFileParser : IInfFileParser
    {
        private const string DisplayClassName = "Display";
        /// <summary>
        /// Captures the text between two percent signs; an empty capture comes from %% and is
        /// turned back into one percent sign by Resolve.
        /// </summary>
        private static readonly Regex StringToken = new Regex("%([^%]*)%", RegexOptions.Compiled);

        public IInfFile Parse(string fullPath, string publishedName)
        {
            try
            {
                // Detects the UTF-16 byte order mark most INFs carry.
                var text = File.ReadAllText(fullPath, Encoding.UTF8);
                var sections = ReadSections(text);
                var strings = ReadStrings(sections);

                // Duplicate keys keep the first line's values, and lines without '=' are dropped.
                // DriverVer = mm/dd/yyyy,31.0.101.4502 gives Values [date, version], so index 1
                // holds the version string parsed below.
                var version = GetEntries(sections, "Version").Where(e => e.Key != null)
                    .GroupBy(e => e.Key, StringComparer.OrdinalIgnoreCase)
                    .ToDictionary(g => g.Key, g => g.First().Values, StringComparer.OrdinalIgnoreCase);

                var className = Resolve(GetFirstValue(version, "Class"), strings);
                var provider = Resolve(GetFirstValue(version, "Provider"), strings);
                // A DriverVer with no second value, or one Version cannot parse, leaves
                // DriverVersion null.
                var driverVersion = version.TryGetValue("DriverVer", out var driverVer) && driverVer.Count > 1
                    && Version.TryParse(driverVer[1], out var parsedVersion) ? parsedVersion : null;

                // CatalogFile may be decorated (CatalogFile.NTamd64); the plain one wins.
                var catalogKey = version.Keys.OrderBy(k => k.Length)
                    .FirstOrDefault(k => k.StartsWith("CatalogFile", StringComparison.OrdinalIgnoreCase));
                var catalogName = catalogKey != null ? Resolve(GetFirstValue(version, catalogKey), strings) : null;
                // The catalog is assumed to sit beside the INF, so its name is joined to the INF's
                // folder; a missing or empty name gives null.
                var catalogFilePath = string.IsNullOrEmpty(catalogName)
                    ? null
                    : Path.Combine(Path.GetDirectoryName(fullPath) ?? string.Empty, catalogName);

                var models = ReadModels(sections);

                // Only Display-class INFs also get their [DestinationDirs] read, which
                // DisplayInfFile needs for IsLegacyInfFile.
                if (string.Equals(className, DisplayClassName, StringComparison.OrdinalIgnoreCase))
                {
                    return new DisplayInfFile(fullPath, publishedName, className, provider, driverVersion, catalogFilePath,
                        models, ReadDestinationDirIds(sections));
                }

                return new InfFile(fullPath, publishedName, className, provider, driverVersion, catalogFilePath, models);
            }
            catch (Exception e)
            {
                // Returning null lets callers filter out INFs that could not be read, as
                // InfFilesReader does.
                Logger.Exception(e, $"Something went wrong while parsing INF file \"{fullPath}\".");
            }

            return null;
        }

        /// <summary>
        /// Section name (case-insensitive) -> its lines, without comments, continuations joined.
        /// </summary>
        private static Dictionary<string, List<string>> ReadSections(string text)
        {
            // A section header that appears twice appends to the first list, and headers differing
            // only in case count as one section.
            var sections = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            // Stays null until the first header, so lines before any section are dropped.
            List<string> current = null;
            var pending = string.Empty;

            foreach (var rawLine in text.Split('\n'))
            {
                // Comments are stripped before the continuation check, so a line ending in a
                // backslash followed by a comment still continues. Trim also removes the carriage
                // return left by splitting CRLF text on '\n'.
                var line = pending + StripComment(rawLine).Trim();
                pending = string.Empty;

                // A trailing backslash continues the line.
                if (line.EndsWith("\\", StringComparison.Ordinal))
                {
                    pending = line.Substring(0, line.Length - 1);
                    continue;
                }

                if (line.Length == 0)
                {
                    continue;
                }

                // A line is a header only when it starts with '[' and has a ']' later; any text
                // after the ']' is ignored.
                if (line.StartsWith("[", StringComparison.Ordinal) && line.IndexOf(']') > 0)
                {
                    var name = line.Substring(1, line.IndexOf(']') - 1).Trim();

                    if (!sections.TryGetValue(name, out current))
                    {
                        current = new List<string>();
                        sections.Add(name, current);
                    }

                    continue;
                }

                current?.Add(line);
            }

            return sections;
        }

        private static string StripComment(string line)
        {
            // A ';' inside quotes is part of a value, not the start of a comment.
            var commentIndex = IndexOutsideQuotes(line, ';');
            return commentIndex >= 0 ? line.Substring(0, commentIndex) : line;
        }

        /// <summary>
        /// Lines of a section as key (null when the line has no '=') and comma-separated, unquoted values.
        /// </summary>
        private static IEnumerable<(string Key, List<string> Values)> GetEntries(Dictionary<string, List<string>> sections, string sectionName)
        {
            if (!sections.TryGetValue(sectionName, out var lines))
            {
                yield break;
            }

            foreach (var line in lines)
            {
                // The first '=' outside quotes splits the key from the values; for Desc = Sec,
                // "a,b" the key is Desc and the values are Sec and a,b.
                var equalsIndex = IndexOutsideQuotes(line, '=');
                var key = equalsIndex >= 0 ? Unquote(line.Substring(0, equalsIndex)) : null;
                var values = SplitValues(equalsIndex >= 0 ? line.Substring(equalsIndex + 1) : line);

                yield return (key, values);
            }
        }

        private static int IndexOutsideQuotes(string text, char character)
        {
            var inQuotes = false;

            // Every quote toggles the state, so a doubled quote inside a quoted value toggles
            // twice and leaves it unchanged.
            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] == '"')
                {
                    inQuotes = !inQuotes;
                }
                else if (text[i] == character && !inQuotes)
                {
                    return i;
                }
            }

            return -1;
        }

        private static List<string> SplitValues(string text)
        {
            var values = new List<string>();
            var rest = text;
            int commaIndex;

            while ((commaIndex = IndexOutsideQuotes(rest, ',')) >= 0)
            {
                values.Add(Unquote(rest.Substring(0, commaIndex)));
                rest = rest.Substring(commaIndex + 1);
            }

            // Text with no comma still yields one value, so callers can read Values[0] without a
            // count check; empty text gives one empty string.
            values.Add(Unquote(rest));
            return values;
        }

        private static string Unquote(string value)
        {
            value = value.Trim();

            // A doubled quote inside a quoted value stands for one quote.
            return value.Length >= 2 && value.StartsWith("\"", StringComparison.Ordinal) && value.EndsWith("\"", StringComparison.Ordinal)
                ? value.Substring(1, value.Length - 2).Replace("\"\"", "\"")
                : value;
        }

        private static string GetFirstValue(Dictionary<string, List<string>> entries, string key)
        {
            return entries.TryGetValue(key, out var values) && values.Count > 0 ? values[0] : null;
        }

        private static Dictionary<string, string> ReadStrings(Dictionary<string, List<string>> sections)
        {
            var strings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            foreach (var line in sections.TryGetValue("Strings", out var lines) ? lines : new List<string>())
            {
                // The whole right-hand side is the string, commas included.
                var equalsIndex = IndexOutsideQuotes(line, '=');

                // equalsIndex > 0 skips lines without '=' and lines whose key would be empty;
                // TryAdd keeps the first definition of a repeated key.
                if (equalsIndex > 0)
                {
                    strings.TryAdd(Unquote(line.Substring(0, equalsIndex)), Unquote(line.Substring(equalsIndex + 1)));
                }
            }

            return strings;
        }

        /// <summary>
        /// Replaces %key% tokens with their [Strings] values; %% stands for one percent sign.
        /// </summary>
        private static string Resolve(string value, Dictionary<string, string> strings)
        {
            if (value == null)
            {
                return null;
            }

            // An unknown token is left as written, so %Missing% stays %Missing%, while %% becomes
            // a single %.
            return StringToken.Replace(value, m => m.Groups[1].Value.Length == 0
                ? "%"
                : strings.TryGetValue(m.Groups[1].Value, out var resolved) ? resolved : m.Value);
        }

        private static Dictionary<string, string> ReadModels(Dictionary<string, List<string>> sections)
        {
            var models = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            // The manufacturer key itself is not used; only the values, which name the model
            // sections, matter.
            foreach (var (_, values) in GetEntries(sections, "Manufacturer"))
            {
                // Models section name, then optional target decorations: Models, NTamd64, NTamd64.10.0...16299.
                var modelsSection = values[0];
                // For Mfg = Models,NTamd64 this yields Models and Models.NTamd64; empty
                // decorations from stray commas are skipped.
                var modelSections = new[] { modelsSection }
                    .Concat(values.Skip(1).Where(d => d.Length > 0).Select(d => $"{modelsSection}.{d}"));

                foreach (var modelSection in modelSections)
                {
                    foreach (var (_, modelValues) in GetEntries(sections, modelSection))
                    {
                        // description = install-section, hardware-id[, compatible-id...]
                        foreach (var id in modelValues.Skip(1).Where(i => i.Length > 0))
                        {
                            // Every ID after the install section, compatible IDs included, maps to
                            // that section. IDs are upper-cased, and the first model line naming
                            // an ID wins.
                            models.TryAdd(id.ToUpperInvariant(), modelValues[0]);
                        }
                    }
                }
            }

            return models;
        }

        private static List<int> ReadDestinationDirIds(Dictionary<string, List<string>> sections)
        {
            // Each line's first value is the DIRID, so DefaultDestDir = 13 and a copy-section line
            // = 11 give 13 and 11. Non-numeric entries become -1 and are filtered out.
            return GetEntries(sections, "DestinationDirs")
                .Select(e => int.TryParse(e.Values[0], out var dirId) ? dirId : -1)
                .Where(d => d >= 0)
                .ToList();
        }
    }
}
