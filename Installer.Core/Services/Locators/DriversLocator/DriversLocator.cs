using System;
using System.IO;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.Locators.DriversLocator
{
    /// <summary>
    /// Looks for the "Drivers" folder beside the installer's executable.
    /// </summary>
    public class DriversLocator : IDriversLocator
    {
        private const string DriversDirectoryName = "Drivers";

        public DirectoryInfo LocateDriversDirectory()
        {
            try
            {
                var driversDirectory = new DirectoryInfo(Path.Combine(AppContext.BaseDirectory, DriversDirectoryName));
                return driversDirectory.Exists ? driversDirectory : null;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while locating the drivers folder.");
            }

            return null;
        }
    }
}
