/*
 * Finds the newest IGCC Next MSI package under the extras directory. It scans that directory tree
 * for .msi files, keeps those whose upgrade code matches the IGCC Next constant, reads each one's
 * version through the MSI API, and returns the path with the highest version. A missing extras
 * directory, no matching packages, no parseable versions, or any exception all give null.
 */
using Installer.Core.Services.GeneralHelpers.DirectoryHelpers.DirectoryWrappers;
using Installer.Core.Services.Locators.ExtrasLocator;
using Installer.Core.Utilities.Logging;
using Installer.Core.WindowsApi.MsiApi;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextPathFinder
{
    public class IgccNextPathFinder : IIgccNextPathFinder
    {
        private readonly IExtrasLocator _extrasLocator;
        private readonly IMsiApi _msiApi;
        private readonly IDirectoryWrappers _directoryWrappers;

        public IgccNextPathFinder(
            IExtrasLocator extrasLocator,
            IMsiApi msiApi,
            IDirectoryWrappers directoryWrappers)
        {
            _extrasLocator = extrasLocator;
            _msiApi = msiApi;
            _directoryWrappers = directoryWrappers;
        }

        public string GetPath()
        {
            try
            {
                var extrasDirectory = _extrasLocator.LocateExtrasDirectory();

                if (extrasDirectory == null)
                {
                    return null;
                }

                // The search is recursive, and the MSI API is queried for the upgrade code of
                // every .msi file found in the tree.
                var igccNextMsiInstallers = _directoryWrappers
                    .GetFiles(extrasDirectory.FullName, "*.msi", SearchOption.AllDirectories)
                    .Where(IsIgccNextInstaller)
                    .ToList();

                return GetTheLatestIgccNextInstaller(igccNextMsiInstallers);
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while getting path to IGCC Next component.");
            }

            return null;
        }

        private bool IsIgccNextInstaller(string fileFullPath)
        {
            // A null upgrade code is treated as not matching; the comparison ignores letter case.
            return _msiApi.GetUpgradeCode(fileFullPath)?.Equals(Constants.IgccNextMsiInstallerUpgradeCode, StringComparison.OrdinalIgnoreCase) ?? false;
        }

        private string GetTheLatestIgccNextInstaller(ICollection<string> igccNextInstallers)
        {
            var igccNextVersionAndPath = new List<(string path, Version version)>();

            foreach (var igccNextFilePath in igccNextInstallers)
            {
                // Packages whose version string does not parse as System.Version are dropped
                // without a log entry. TryParse needs two to four numeric parts, so "1.2" parses
                // but "1" does not.
                if (Version.TryParse(_msiApi.GetVersionInfo(igccNextFilePath), out var version) && version != null)
                {
                    igccNextVersionAndPath.Add((igccNextFilePath, version));
                }
            }

            // Versions compare numerically part by part, so with 1.10.0 and 1.9.5 the first path
            // is returned. With equal versions the earlier file in scan order wins, because
            // OrderByDescending is stable.
            return igccNextVersionAndPath.Count != 0
                ? igccNextVersionAndPath.OrderByDescending(i => i.version).FirstOrDefault().path
                : null;
        }
    }
}
