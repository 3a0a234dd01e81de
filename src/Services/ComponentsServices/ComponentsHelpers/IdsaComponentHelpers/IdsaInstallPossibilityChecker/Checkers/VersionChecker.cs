/*
 * Allows the installation when the install-type definer reports either a fresh install or an
 * update for the installer path. Any other classification gives false.
 */
using System;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.ComponentInstallTypeDefiner;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaInstallPossibilityChecker.Checkers
{
    public class VersionChecker : IIdsaInstallPossibilityChecker
    {
        private readonly IComponentInstallTypeDefiner _componentInstallTypeDefiner;

        public VersionChecker(IComponentInstallTypeDefiner componentInstallTypeDefiner)
        {
            _componentInstallTypeDefiner = componentInstallTypeDefiner;
        }

        public bool IsIdsaInstallationPossible(string installerPath)
        {
            try
            {
                // IsUpdate is queried before the condition, so both definer methods are called on
                // every check, IsUpdate first. An exception from either is logged and gives false.
                var isUpdate = _componentInstallTypeDefiner.IsUpdate(installerPath);
                if (_componentInstallTypeDefiner.IsFreshInstall(installerPath) || isUpdate)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex,
                    "Something went wrong while checking possibility of the IDSA installation depending on version.");
            }

            return false;
        }
    }
}
