/*
 * Allows the installation only when the injected install-type definer classifies the given
 * installer as a fresh install.
 */
using System;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.ComponentInstallTypeDefiner;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstallPossibilityChecker.Checkers
{
    public class VersionChecker : IIdcaInstallPossibilityChecker
    {
        /// <summary>
        /// Used only for its fresh-install classification of the installer path.
        /// </summary>
        private readonly IComponentInstallTypeDefiner _msiCompInstallTypeDefiner;

        public VersionChecker(IComponentInstallTypeDefiner msiCompInstallTypeDefiner)
        {
            _msiCompInstallTypeDefiner = msiCompInstallTypeDefiner;
        }

        public bool IsPossible(string installerPath)
        {
            try
            {
                // Any other classification returns false here. So does an exception from the
                // definer, which is logged first.
                return _msiCompInstallTypeDefiner.IsFreshInstall(installerPath);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex,
                    "Something went wrong while checking if IDCA installation is possible depending on versions.");
            }

            return false;
        }
    }
}
