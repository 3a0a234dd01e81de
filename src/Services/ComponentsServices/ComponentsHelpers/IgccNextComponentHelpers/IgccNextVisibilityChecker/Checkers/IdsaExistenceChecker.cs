/*
 * Lets IGCC Next appear on the UI only when IDSA is present in a usable form. The IDSA component
 * path must be found, and IDSA must then be either already installed or itself visible according
 * to the IDSA visibility manager. The check runs on a worker thread, and a missing path or any
 * exception gives false.
 */
using System;
using System.Threading.Tasks;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstalledVersionCollector;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaVisibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaPathFinder;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker.Checkers
{
    public class IdsaExistenceChecker : IIgccNextVisibilityChecker
    {
        private readonly IAppInstalledVersionCollector _appInstalledVersionCollector;
        private readonly IIdsaVisibilityManager _idsaVisibilityChecker;
        private readonly IIdsaPathFinder _idsaPathFinder;

        public IdsaExistenceChecker(
            IAppInstalledVersionCollector appInstalledVersionCollector,
            IIdsaVisibilityManager idsaVisibilityChecker,
            IIdsaPathFinder idsaPathFinder)
        {
            _appInstalledVersionCollector = appInstalledVersionCollector;
            _idsaVisibilityChecker = idsaVisibilityChecker;
            _idsaPathFinder = idsaPathFinder;
        }

        public Task<bool> CanBeVisibleAsync(string installerPath)
        {
            return Task.Run(() =>
            {
                try
                {
                    var idsaFilePath = _idsaPathFinder.GetIdsaComponentPath();

                    if (idsaFilePath != null)
                    {
                        // The IDSA visibility manager is queried only if the installed-version
                        // lookup returns null. It receives the IDSA file path, not the IGCC Next
                        // installer path.
                        if (IsIdsaInstalled(idsaFilePath) || _idsaVisibilityChecker.IsIdsaComponentVisible(idsaFilePath))
                        {
                            return true;
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Exception(
                        e,
                        "Something went wrong while checking if IGCC Next can be visible on UI depending on IDSA existence.");
                }

                return false;
            });
        }

        /// <summary>
        /// Installed means the installed-version collector returns any non-null value for the IDSA
        /// file path.
        /// </summary>
        private bool IsIdsaInstalled(string idsaFilePath)
        {
            return _appInstalledVersionCollector.Collect(idsaFilePath) != null;
        }
    }
}
