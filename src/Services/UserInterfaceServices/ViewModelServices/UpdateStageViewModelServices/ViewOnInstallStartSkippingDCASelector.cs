/*
 * Chooses the first view model at installation start like the IDCA variant, but here the consent
 * gate depends on the IDSA component. When that component is present, selected and silently
 * installable, and the consent registry check reports no acceptance, the IDCA consent stage is
 * shown. Otherwise the progress bar installs the supported display and audio devices. Both views
 * get the details of all components.
 */
using System;
using System.Linq;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Utilities.Logging;
using Installer.Models.Enums;
using Installer.Models.StageHelpers;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idsa;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;
using Installer.ViewModels;
using Installer.ViewModels.InstallerStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices
{
    public class ViewOnInstallStartSkippingDCASelector : IViewOnInstallStartSelector
    {
        private readonly IIcipConsentRegKeyChecker _icipConsentRegKeyChecker;
        private readonly IDeviceBundleCollector _deviceBundleCollector;

        public ViewOnInstallStartSkippingDCASelector(
            IIcipConsentRegKeyChecker icipConsentRegKeyChecker,
            IDeviceBundleCollector deviceBundleCollector)
        {
            _icipConsentRegKeyChecker = icipConsentRegKeyChecker;
            _deviceBundleCollector = deviceBundleCollector;
        }

        public BaseViewModel Select(System.Collections.Generic.ICollection<IDisplayableComponent> displayableComponents)
        {
            try
            {
                var unwrappedComponents = displayableComponents.Select(c => c.ComponentDetails).ToList();
                // Only the first IDSA entry matters; without one, the progress bar is always
                // chosen.
                var idsaDisplayableComponent = displayableComponents.FirstOrDefault(c => c.ComponentDetails is IIdsaComponent);

                if (idsaDisplayableComponent != null && idsaDisplayableComponent.IsSelected && idsaDisplayableComponent.ComponentDetails is ISilentInstallable &&
                    !_icipConsentRegKeyChecker.IsConsentAlreadyAccepted())
                {
                    // The consent type stays Idca even though the trigger here is the IDSA
                    // component.
                    return new ConsentStageViewModel(ConsentType.Idca, unwrappedComponents);
                }

                // Also reached when consent was already accepted or the IDSA component is
                // deselected.
                return new ProgressBarViewModel(_deviceBundleCollector.DisplayAndAudioDevicesSupportedByInstaller, DeviceOperationType.Installation, unwrappedComponents);
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while selecting view on installation start.");
            }
            // Returned after any logged exception, for example one from a null collection in
            // Select.
            return new ErrorStageViewModel(HandledExceptionType.ImpossibleCondition);
        }
    }
}
