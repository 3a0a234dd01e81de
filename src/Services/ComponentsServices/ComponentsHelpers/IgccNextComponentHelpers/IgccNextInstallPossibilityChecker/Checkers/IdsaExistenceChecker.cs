/*
 * Answers, on a worker thread, whether the IGCC Next installation may go ahead as far as IDSA is
 * concerned. It locates the IDSA component file and passes when that component is either already
 * installed or can itself be installed. A missing IDSA path, an exception, or both tests failing
 * all yield false.
 */
using System;
using System.Threading.Tasks;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstalledVersionCollector;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaInstallPossibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaPathFinder;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker.Checkers
{
    public class IdsaExistenceChecker : IIgccNextInstallPossibilityChecker
    {
        private readonly IAppInstalledVersionCollector _appInstalledVersionCollector;
        private readonly IIdsaInstallPossibilityManager _idsaInstallPossibilityChecker;
        private readonly IIdsaPathFinder _idsaPathFinder;

        public IdsaExistenceChecker(
            IAppInstalledVersionCollector appInstalledVersionCollector,
            IIdsaInstallPossibilityManager idsaInstallPossibilityChecker,
            IIdsaPathFinder idsaPathFinder)
        {
            _appInstalledVersionCollector = appInstalledVersionCollector;
            _idsaInstallPossibilityChecker = idsaInstallPossibilityChecker;
            _idsaPathFinder = idsaPathFinder;
        }

        public Task<bool> IsPossibleAsync(string installerPath)
        {
            return Task.Run(() =>
            {
                try
                {
                    var idsaFilePath = _idsaPathFinder.GetIdsaComponentPath();

                    if (idsaFilePath != null)
                    {
                        // Order matters here: the install-possibility manager is consulted only
                        // when the installed-version lookup finds nothing. It receives the IDSA
                        // file path, not the IGCC Next installer path.
                        if (IsIdsaInstalled(idsaFilePath) || _idsaInstallPossibilityChecker.IsIdsaInstallationPossible(idsaFilePath))
                        {
                            return true;
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Exception(
                        e,
                        "Something went wrong while checking if IGCC Next installation is possible depending on IDSA existence.");
                }

                return false;
            });
        }

        /// <summary>
        /// Any non-null value from the installed-version collector for the IDSA file counts as
        /// installed.
        /// </summary>
        private bool IsIdsaInstalled(string idsaFilePath)
        {
            return _appInstalledVersionCollector.Collect(idsaFilePath) != null;
        }
    }
}
