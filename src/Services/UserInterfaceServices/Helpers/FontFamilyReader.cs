using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.UserInterfaceServices.Helpers
{
    /// <summary>
    /// The bundled font covers Latin-script languages only; other scripts use the system's message
    /// font, which Windows picks for its display language.
    /// </summary>
    public class FontFamilyReader : IFontFamilyReader
    {
        /// <summary>
        /// Two-letter codes of languages written in scripts the bundled font lacks.
        /// </summary>
        private static readonly ISet<string> NonLatinScriptLanguages = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "ar", "bg", "el", "fa", "he", "hi", "ja", "kk", "ko", "mk", "ru", "th", "uk", "zh"
        };

        /// <summary>
        /// The code is a culture name such as "de-DE" or "ja"; an unknown code gets the system font.
        /// </summary>
        public FontFamily GetCurrentCultureFontFamily(string cultureFontCode)
        {
            try
            {
                var language = CultureInfo.GetCultureInfo(cultureFontCode).TwoLetterISOLanguageName;

                if (!NonLatinScriptLanguages.Contains(language))
                {
                    // WPF finds the family by name among the font files in the Resources folder.
                    return new FontFamily(new Uri("pack://application:,,,/"), $"./Resources/#{Constants.DefaultFontFamilyName}");
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while reading the font family for \"{cultureFontCode}\".");
            }

            return SystemFonts.MessageFontFamily;
        }
    }
}
