using System;
using System.Collections.Generic;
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
            try
            {
                var extrasDirectory = _extrasLocator.LocateExtrasDirectory();
                if (extrasDirectory == null)
                {
                    return null;
                }

                var egInstallers = _directoryWrappers
                    .GetFiles(extrasDirectory.FullName, "*.msi", SearchOption.AllDirectories)
                    .Where(IsEgInstaller)
                    .ToList();

                return GetTheLatestEgInstaller(egInstallers);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Something went wrong while getting path to EG component.");
            }

            return null;
        }

        /// <summary>
        /// A package with no readable upgrade code does not match; the comparison ignores case.
        /// </summary>
        private bool IsEgInstaller(string fileFullPath)
        {
            return _msiApi.GetUpgradeCode(fileFullPath)
                ?.Equals(Constants.EnduranceGamingUpgradeCode, StringComparison.OrdinalIgnoreCase) ?? false;
        }

        /// <summary>
        /// Packages whose version does not parse are skipped; null when none remain.
        /// </summary>
        private string GetTheLatestEgInstaller(ICollection<string> egInstallers)
        {
            var installersVersionValues = new List<(string installerPath, Version version)>();
            foreach (var installerPath in egInstallers)
            {
                if (Version.TryParse(_msiApi.GetVersionInfo(installerPath), out var parsedVersion))
                {
                    installersVersionValues.Add((installerPath, parsedVersion));
                }
            }

            return installersVersionValues.Count != 0
                ? installersVersionValues.OrderByDescending(c => c.version).First().installerPath
                : null;
        }
    }
}
