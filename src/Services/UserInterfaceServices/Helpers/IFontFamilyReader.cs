using System.Windows.Media;

namespace Installer.Services.UserInterfaceServices.Helpers
{
    /// <summary>
    /// Manages distribution of CultureFont codes (used in igcc and used in installer necessarily) and fontFamilies
    /// </summary>
    public interface IFontFamilyReader
    {
        /// <summary>
        /// Returns the font family for the given culture font code.
        /// </summary>
        FontFamily GetCurrentCultureFontFamily(string cultureFontCode);
    }
}
