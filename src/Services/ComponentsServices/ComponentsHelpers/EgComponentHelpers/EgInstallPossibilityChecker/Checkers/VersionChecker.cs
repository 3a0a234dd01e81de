/*
 * Allows the Eg component only when the install type definer reports a fresh install for the given
 * installer path. The check runs on a worker thread, and an exception is logged and yields false.
 */
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.ComponentInstallTypeDefiner;
using System;
using System.Threading.Tasks;


namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker.Checkers
{
    public class VersionChecker : IEgInstallPossibilityChecker
    {
        private readonly IComponentInstallTypeDefiner _componentFreshInstallDefiner;

        public VersionChecker(
            IComponentInstallTypeDefiner componentFreshInstallDefiner
        )
        {
            _componentFreshInstallDefiner = componentFreshInstallDefiner;
        }

        public Task<bool> IsPossibleAsync(string installerPath)
        {
            return Task.Run(() =>
            {
                try
                {
                    // The result is the definer's own answer for this path. This wrapper adds only
                    // the worker thread and the error handling.
                    return _componentFreshInstallDefiner.IsFreshInstall(installerPath);
                }
                catch (Exception exc)
                {
                    Logger.Exception(exc, "Something went wrong while checking if Endurance Gaming installation is possible depending on versions.");
                }

                return false;
            });
        }

    }
}
