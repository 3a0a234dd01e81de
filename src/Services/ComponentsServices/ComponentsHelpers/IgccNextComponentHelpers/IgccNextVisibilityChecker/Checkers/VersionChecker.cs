/*
 * Makes IGCC Next eligible for the components list only when the install-type definer sees the
 * package at the installer path as a fresh install or an update.
 */
using System;
using System.Threading.Tasks;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.ComponentInstallTypeDefiner;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker.Checkers
{
    public class VersionChecker : IIgccNextVisibilityChecker
    {
        private readonly IComponentInstallTypeDefiner _componentFreshInstallDefiner;

        public VersionChecker(IComponentInstallTypeDefiner componentFreshInstallDefiner)
        {
            _componentFreshInstallDefiner = componentFreshInstallDefiner;
        }

        public Task<bool> CanBeVisibleAsync(string installerPath)
        {
            return Task.Run(() =>
            {
                try
                {
                    // Unlike the install-possibility VersionChecker, this check short-circuits:
                    // IsUpdate is called only when IsFreshInstall is false. Neither case, or an
                    // exception from either call, yields false.
                    return _componentFreshInstallDefiner.IsFreshInstall(installerPath)
                           || _componentFreshInstallDefiner.IsUpdate(installerPath);
                }
                catch (Exception e)
                {
                    Logger.Exception(
                        e,
                        "Something went wrong while checking if IGCC Next can be visible on the components list depending on version.");
                }

                return false;
            });
        }
    }
}
