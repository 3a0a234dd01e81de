/*
 * Finds the newest installer package for the component under the extras directory. It lists every
 * .msi file below that directory and keeps those whose upgrade code matches the component's
 * constant. It then reads each remaining package's version and returns the path with the highest
 * one. A missing directory, no usable package or any exception yields null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Installer.Core.Services.GeneralHelpers.DirectoryHelpers.DirectoryWrappers;
using Installer.Core.Services.Locators.ExtrasLocator;
using Installer.Core.Utilities.Logging;
using Installer.Core.WindowsApi.MsiApi;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaPathFinder
{
    public class IdcaPathFinder : IIdcaPathFinder
    {
        private readonly IExtrasLocator _extrasLocator;
        private readonly IDirectoryWrappers _directoryWrappers;
        private readonly IMsiApi _msiApi;

        public IdcaPathFinder(IExtrasLocator extrasLocator, IDirectoryWrappers directoryWrappers, IMsiApi msiApi)
        {
            _extrasLocator = extrasLocator;
            _directoryWrappers = directoryWrappers;
            _msiApi = msiApi;
        }

        public string GetIdcaComponentPath()
        {
            try
            {
                var extrasDirectory = _extrasLocator.LocateExtrasDirectory();
                if (extrasDirectory == null)
                {
                    return null;
                }

                // AllDirectories searches nested folders too. IsIdcaInstaller reads each candidate
                // through the MSI API, so an exception on any one file ends the whole search with
                // null.
                var idcaInstallers = _directoryWrappers
                    .GetFiles(extrasDirectory.FullName, "*.msi", SearchOption.AllDirectories)
                    .Where(IsIdcaInstaller)
                    .ToList();

                return GetTheLatestIdcaInstaller(idcaInstallers);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Something went wrong while getting path to IDCA component.");
            }

            return null;
        }
        
        private bool IsIdcaInstaller(string fileFullPath)
        {
            // A package with no readable upgrade code gives null and is excluded. The comparison
            // ignores letter case.
            return _msiApi.GetUpgradeCode(fileFullPath)
                ?.Equals(Constants.IdcaUpgradeCode, StringComparison.OrdinalIgnoreCase) ?? false;
        }
        
        private string GetTheLatestIdcaInstaller(ICollection<string> idcaInstallers)
        {
            var installersVersionValues = new List<(string installerPath, Version version)>();
            foreach (var installerPath in idcaInstallers)
            {
                // Packages whose version string does not parse as System.Version are skipped, and
                // the search continues.
                var isInstallerVersionParsed = Version.TryParse(_msiApi.GetVersionInfo(installerPath), out var parsedVersion);
                if (!isInstallerVersionParsed || parsedVersion == null)
                {
                    continue;
                }
                installersVersionValues.Add((installerPath, parsedVersion));
            }

            // Version compares each component numerically, so 2.10.0 ranks above 2.9.0 even though
            // it sorts lower as text. Among equal versions, the stable sort keeps the file listed
            // first.
            return installersVersionValues.Count != 0
                ? installersVersionValues.OrderByDescending(c => c.version).FirstOrDefault().installerPath
                : null;
        }
    }
}
