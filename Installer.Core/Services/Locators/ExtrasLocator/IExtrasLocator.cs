using System.IO;

namespace Installer.Core.Services.Locators.ExtrasLocator
{
    /// <summary>
    /// Finds the folder holding the extra components' installers.
    /// </summary>
    public interface IExtrasLocator
    {
        /// <summary>
        /// The "Extras" folder beside the installer's executable; null if absent.
        /// </summary>
        DirectoryInfo LocateExtrasDirectory();
    }
}
