/*
 * Shows the component only when the injected install-type definer classifies the installer as a
 * fresh install. Every other answer, or an exception from the definer, hides it.
 */
using System;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.ComponentInstallTypeDefiner;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaVisibilityChecker.Checkers
{
    public class VersionChecker : IIdcaVisibilityChecker
    {
        private readonly IComponentInstallTypeDefiner _compInstallTypeDefiner;

        public VersionChecker(IComponentInstallTypeDefiner msiCompInstallTypeDefiner)
        {
            _compInstallTypeDefiner = msiCompInstallTypeDefiner;
        }

        public bool CanBeVisible(string installerPath)
        {
            try
            {
                // Applies the same IsFreshInstall test as the installation possibility version
                // checker.
                return _compInstallTypeDefiner.IsFreshInstall(installerPath);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex,
                    "Something went wrong while checking if IDCA component should be visible depending on version.");
            }

            return false;
        }
    }
}
