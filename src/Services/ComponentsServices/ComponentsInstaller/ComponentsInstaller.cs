/*
 * Gets the components to install from the preparer, which selects them and puts them in order, and
 * installs them one after another. Only components that are ISilentInstallable are run. Each
 * result is written to the log, to the installation-details log and, for result-displayable
 * components, to ComponentResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.LoggingServices;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer;

namespace Installer.Services.ComponentsServices.ComponentsInstaller
{
    /// <summary>
    /// Installs the selected, currently possible extras one by one in dependency order; a failure is
    /// recorded on its component and the next one is still installed.
    /// </summary>
    public class ComponentsInstaller : IComponentsInstaller
    {
        private readonly IComponentsToInstallPreparer _componentsToInstallPreparer;
        private readonly IInstallationDetailsLogger _installationDetailsLogger;

        public ComponentsInstaller(
            IComponentsToInstallPreparer componentsToInstallPreparer,
            IInstallationDetailsLogger installationDetailsLogger)
        {
            _componentsToInstallPreparer = componentsToInstallPreparer;
            _installationDetailsLogger = installationDetailsLogger;
        }

        public async Task InstallAsync(ICollection<IComponent> components)
        {
            try
            {
                // An exception here, or anywhere outside InstallComponentAsync, stops all
                // remaining installs and is only logged.
                var componentsToInstall = _componentsToInstallPreparer.Prepare(components);

                // Components that are not ISilentInstallable are skipped without a result; OfType
                // keeps the prepared order.
                foreach (var component in componentsToInstall.OfType<ISilentInstallable>())
                {
                    // Awaiting each install before the next keeps the dependency order the
                    // preparer set.
                    await InstallComponentAsync(component).ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while installing components.");
            }
        }

        /// <summary>
        /// Only attempted components get a ComponentResult, so the finish screen lists just those.
        /// </summary>
        private async Task InstallComponentAsync(ISilentInstallable component)
        {
            // Starts false, so an exception from the installer counts as a failure.
            var isInstalled = false;
            try
            {
                Logger.Message($"Installing the component {component.Name} from {component.InstallerPath}.");
                _installationDetailsLogger.Log($"{Lang.ExtrasComponents_InstallingComponentLabel} {component.Name}");

                // The installers block until their process ends, so they run off the caller's thread.
                isInstalled = await Task.Run(component.ExecuteInstallation).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while installing the component {component.Name}.");
            }

            // Set after the try, so a failed or throwing install also gets a Failure result.
            if (component is IResultDisplayable resultDisplayable)
            {
                resultDisplayable.ComponentResult = new OperationResult(isInstalled
                    ? Core.Models.Enums.OperationResult.Success
                    : Core.Models.Enums.OperationResult.Failure);
            }

            Logger.Message($"The component {component.Name} {(isInstalled ? "was installed" : "failed to install")}.");
            _installationDetailsLogger.Log(isInstalled
                ? $"{Lang.ExtrasComponents_ComponentInstalledLabel} {component.Name}"
                : $"{Lang.ExtrasComponents_ComponentInstallationFailedLabel} {component.Name}");
        }
    }
}
