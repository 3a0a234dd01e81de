using System.IO;

namespace Installer.Core.Services.Locators.DriversLocator
{
    /// <summary>
    /// Finds the folder holding the driver packages (INF, CAT and payload) of the installer package.
    /// </summary>
    public interface IDriversLocator
    {
        /// <summary>
        /// The "Drivers" folder beside the installer's executable; null if absent.
        /// </summary>
        DirectoryInfo LocateDriversDirectory();
    }
}
