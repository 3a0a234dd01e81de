/*
 * Finds the IGCC Next setup executable with the highest version under the extras directory. It
 * searches recursively for files named after the IGCC Next executable constant, pairs each with
 * the version read by the installer-version collector, and returns the path of the highest one. A
 * missing extras directory, no matches, or an exception all give null.
 */
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector;
using Installer.Core.Services.GeneralHelpers.DirectoryHelpers.DirectoryWrappers;
using Installer.Core.Services.Locators.ExtrasLocator;
using Installer.Core.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextPathFinder
{
    public class IgccNextSetupExePathFinder : IIgccNextSetupExePathFinder
    {
        private readonly IExtrasLocator _extrasLocator;
        private readonly IDirectoryWrappers _directoryWrappers;
        private readonly IAppInstallerVersionCollector _installerVersionCollector;

        public IgccNextSetupExePathFinder(
            IExtrasLocator extrasLocator,
            IDirectoryWrappers directoryWrappers,
            IAppInstallerVersionCollector appInstallerVersionCollector)
        {
            _extrasLocator = extrasLocator;
            _directoryWrappers = directoryWrappers;
            _installerVersionCollector = appInstallerVersionCollector;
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

                var igccNextSetupPayloadInstallers = _directoryWrappers
                    .GetFiles(extrasDirectory.FullName, Constants.IgccNextExeInstallerFileName, SearchOption.AllDirectories);

                return GetLatestIgccNextPath(igccNextSetupPayloadInstallers);
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while getting path to IGCC Next component.");
            }

            return null;
        }

        private string GetLatestIgccNextPath(IEnumerable<string> paths)
        {
            // The projection is lazy, so the collector runs for each path only when
            // OrderByDescending enumerates it. Ties keep the directory-listing order because the
            // sort is stable, and an empty listing gives null through FirstOrDefault.
            var igccNextSetupPayloadInstallersWithVersion = paths.Select(c => (c, _installerVersionCollector.Collect(c)));
            return igccNextSetupPayloadInstallersWithVersion.OrderByDescending(c => c.Item2).Select(x => x.c)
                .FirstOrDefault();
        }
    }
}
