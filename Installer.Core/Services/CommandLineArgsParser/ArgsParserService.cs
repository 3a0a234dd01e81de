using System;
using System.Linq;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.CommandLineArgsParser
{
    /// <summary>
    /// Parses the process command line once, on first read (see <see cref="ParsedSwitches"/> for the syntax).
    /// </summary>
    public class ArgsParserService : IArgsParserService
    {
        private readonly Lazy<ParsedSwitches> _parsedSwitches = new Lazy<ParsedSwitches>(ParseProcessCommandLine);

        public ParsedSwitches ParsedSwitches => _parsedSwitches.Value;

        /// <summary>
        /// Parses the given arguments (without the program path).
        /// </summary>
        public static ParsedSwitches Parse(string[] args)
        {
            var switches = new ParsedSwitches();
            for (int i = 0; i < args.Length; i++)
            {
                string name = GetSwitchName(args[i]);
                switch (name?.ToLowerInvariant())
                {
                    case "uninstall": switches.Uninstall = true; break;
                    case "noextras": switches.NoExtras = true; break;
                    case "silentmode": switches.SilentMode = true; break;
                    case "silentfreshmode": switches.SilentFreshMode = true; break;
                    case "passivemode": switches.PassiveMode = true; break;
                    case "rebootrequired": switches.RebootRequired = true; break;
                    case "forcestaticbackground": switches.ForceStaticBackground = true; break;
                    case "unsigned": switches.Unsigned = true; break;
                    case "overwrite": switches.Overwrite = true; break;
                    case "autoinstallmode":
                        // The value is the next argument, unless that is a switch itself.
                        if (i + 1 < args.Length && GetSwitchName(args[i + 1]) == null)
                        {
                            switches.AutoInstallMode = args[++i];
                        }
                        else
                        {
                            Logger.Warning($"Command-line switch '{args[i]}' has no value; it is ignored.");
                        }
                        break;
                    default:
                        Logger.Warning($"Unknown command-line argument '{args[i]}' is ignored.");
                        break;
                }
            }

            return switches;
        }

        /// <summary>
        /// The name after "--" or "/", or null when the argument is not a switch.
        /// </summary>
        private static string GetSwitchName(string arg)
        {
            if (arg.StartsWith("--", StringComparison.Ordinal))
            {
                return arg.Substring(2);
            }

            return arg.StartsWith("/", StringComparison.Ordinal) ? arg.Substring(1) : null;
        }

        private static ParsedSwitches ParseProcessCommandLine()
        {
            try
            {
                // The first element is the program itself.
                string[] args = Environment.GetCommandLineArgs().Skip(1).ToArray();
                Logger.Message($"Command-line arguments: {string.Join(" ", args)}");
                return Parse(args);
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while parsing the command line.");
                return new ParsedSwitches();
            }
        }
    }
}
