/*
 * Looks for the EG package in the extras folder and all its subfolders. It keeps the .msi files
 * whose upgrade code matches the EG constant, ignoring case, and returns the one with the highest
 * product version. It returns null when there is no extras folder, when nothing matches, or when a
 * directory or MSI call throws; only the exception case is logged.
 */
using System;
using System.IO;
using System.Linq;
using Installer.Core.Services.GeneralHelpers.DirectoryHelpers.DirectoryWrappers;
using Installer.Core.Services.Locators.ExtrasLocator;
using Installer.Core.Utilities.Logging;
using Installer.Core.WindowsApi.MsiApi;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgPathFinder
{
    /// <summary>
    /// Picks the newest EG package, identified by its upgrade code rather than by file name.
    /// </summary>
    public class EgPathFinder : IEgPathFinder
    {
        private readonly IExtrasLocator _extrasLocator;
        private readonly IDirectoryWrappers _directoryWrappers;
        private readonly IMsiApi _msiApi;

        public EgPathFinder(IExtrasLocator extrasLocator, IDirectoryWrappers directoryWrappers, IMsiApi msiApi)
        {
            _extrasLocator = extrasLocator;
            _directoryWrappers = directoryWrappers;
            _msiApi = msiApi;
        }

        public string GetEgComponentPath()
        {
            // Version values compare part by part, so from 1.2.0 and 1.10.0 the chain below picks
            // the 1.10.0 package. On equal versions the first file found wins, because
            // OrderByDescending is stable.
            try
            {
                // Null here means the package has no extras folder. That is not treated as an
                // error and nothing is logged.
                var extrasDirectory = _extrasLocator.LocateExtrasDirectory();
                if (extrasDirectory == null)
                {
                    return null;
                }

                // A package whose version does not parse is skipped.
                return _directoryWrappers.GetFiles(extrasDirectory.FullName, "*.msi", SearchOption.AllDirectories)
                    .Where(path => Constants.EnduranceGamingUpgradeCode.Equals(_msiApi.GetUpgradeCode(path), StringComparison.OrdinalIgnoreCase))
                    .Select(path => (Path: path, Version: Version.TryParse(_msiApi.GetVersionInfo(path), out var version) ? version : null))
                    .Where(package => package.Version != null)
                    .OrderByDescending(package => package.Version)
                    .Select(package => package.Path)
                    .FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Something went wrong while getting path to EG component.");
            }

            return null;
        }
    }
}
