/*
 * Allows IGCC Next installation only when the install-type definer classifies the package at the
 * installer path as an update or a fresh install; the check runs on a worker thread.
 */
using System;
using System.Threading.Tasks;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.ComponentInstallTypeDefiner;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker.Checkers
{
    public class VersionChecker : IIgccNextInstallPossibilityChecker
    {
        private readonly IComponentInstallTypeDefiner _componentInstallTypeDefiner;

        public VersionChecker(IComponentInstallTypeDefiner componentInstallTypeDefiner)
        {
            _componentInstallTypeDefiner = componentInstallTypeDefiner;
        }

        public Task<bool> IsPossibleAsync(string installerPath)
        {
            return Task.Run(() =>
            {
                try
                {
                    // Both classifications are computed before the test, so both definer calls run
                    // even when the first is already true. Neither case, or an exception from
                    // either call, ends in false.
                    var isUpdate = _componentInstallTypeDefiner.IsUpdate(installerPath);
                    var isFreshInstall = _componentInstallTypeDefiner.IsFreshInstall(installerPath);

                    if (isUpdate || isFreshInstall)
                    {
                        return true;
                    }
                }
                catch (Exception e)
                {
                    Logger.Exception(e, "Something went wrong while checking if IGCC Next installation is possible.");
                }

                return false;
            });
        }
    }
}
