/*
 * Shows the component when the install-type definer reports either a fresh install or an update
 * for the installer path. Otherwise, or on an exception, the component stays hidden.
 */
using System;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.ComponentInstallTypeDefiner;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaVisibilityChecker.Checkers
{
    public class VersionChecker : IIdsaVisibilityChecker
    {
        private readonly IComponentInstallTypeDefiner _componentInstallTypeDefiner;

        public VersionChecker(IComponentInstallTypeDefiner componentInstallTypeDefiner)
        {
            _componentInstallTypeDefiner = componentInstallTypeDefiner;
        }

        public bool IsIdsaVisible(string installerPath)
        {
            try
            {
                // Both classifications are requested on every call, IsUpdate first, because it is
                // evaluated before the condition and not only when IsFreshInstall is false.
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
