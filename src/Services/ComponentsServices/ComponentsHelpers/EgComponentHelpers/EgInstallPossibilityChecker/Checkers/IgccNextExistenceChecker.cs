/*
 * Allows the Eg component only when the path finder returns a path and the file there either
 * reports an installed version or is judged installable by the possibility manager. A null path
 * gives false. An exception from any step is logged and also gives false.
 */
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstalledVersionCollector;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextPathFinder;
using System;
using System.Threading.Tasks;


namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker.Checkers
{
    public class IgccNextExistenceChecker : IEgInstallPossibilityChecker
    {
        private readonly IIgccNextPathFinder _igccNextPathFinder;
        private readonly IIgccNextInstallPossibilityManager _igccNextInstallPossibilityManager;
        private readonly IAppInstalledVersionCollector _appInstalledVersionCollector;

        public IgccNextExistenceChecker(
            IIgccNextPathFinder igccNextPathFinder,
            IIgccNextInstallPossibilityManager igccNextInstallPossibilityManager,
            IAppInstalledVersionCollector appInstalledVersionCollector
        )
        {
            _igccNextPathFinder = igccNextPathFinder;
            _igccNextInstallPossibilityManager = igccNextInstallPossibilityManager;
            _appInstalledVersionCollector = appInstalledVersionCollector;
        }


        public async Task<bool> IsPossibleAsync(string installerPath)
        {
            try
            {
                var igccNextPath = _igccNextPathFinder.GetPath();
                if (igccNextPath != null)
                {
                    // The manager's check is awaited before the installed-version test, so it
                    // always runs, even when the installed test alone would give true.
                    // ConfigureAwait(false) lets the rest of the method continue without returning
                    // to the captured context.
                    var igccManagerExistenceRes = await
                        _igccNextInstallPossibilityManager.
                            IsPossibleAsync(igccNextPath).
                            ConfigureAwait(false);
                    // Example: the collector returns null but the manager returns true, so the
                    // result is true. If both are negative, the result is false.
                    return IsIgccNextInstalled(igccNextPath) || igccManagerExistenceRes;
                }
            }
            catch (Exception exc)
            {
                Logger.Exception(exc, "Something went wrong while determining if Endurance Gaming installation is possible depending on IGCC Next existence.");
            }

            return false;
        }

        /// <summary>
        /// Any non-null version returned by the collector counts as installed.
        /// </summary>
        private bool IsIgccNextInstalled(string igccFilePath)
        {
            return _appInstalledVersionCollector.Collect(igccFilePath) != null;
        }
    }
}
