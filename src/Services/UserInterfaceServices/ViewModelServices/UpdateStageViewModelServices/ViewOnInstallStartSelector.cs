/*
 * Chooses the first view model shown when installation starts. If the IDCA component is present,
 * selected and silently installable, and its consent has not yet been accepted, the IDCA consent
 * stage comes first. Otherwise the progress bar starts installing the supported display and audio
 * devices. Both views receive every component's details, selected or not.
 */
using System;
using System.Linq;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Utilities.Logging;
using Installer.Models.Enums;
using Installer.Models.StageHelpers;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;
using Installer.ViewModels;
using Installer.ViewModels.InstallerStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices
{
    public class ViewOnInstallStartSelector : IViewOnInstallStartSelector
    {
        private readonly IIcipConsentRegKeyChecker _icipConsentRegKeyChecker;
        private readonly IDeviceBundleCollector _deviceBundleCollector;

        public ViewOnInstallStartSelector(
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
                // Unwrapped before the check, so both branches pass the same list of component
                // details in the collection's order.
                var unwrappedComponents = displayableComponents.Select(c => c.ComponentDetails).ToList();
                // Only the first IDCA entry is considered if several exist.
                var idcaDisplayableComponent = displayableComponents.FirstOrDefault(c => c.ComponentDetails is IIdcaComponent);

                // The consent registry check runs last, so it is skipped whenever an earlier
                // condition already fails.
                if (idcaDisplayableComponent != null && idcaDisplayableComponent.IsSelected && idcaDisplayableComponent.ComponentDetails is ISilentInstallable &&
                    !_icipConsentRegKeyChecker.IsConsentAlreadyAccepted())
                {
                    return new ConsentStageViewModel(ConsentType.Idca, unwrappedComponents);
                }

                return new ProgressBarViewModel(_deviceBundleCollector.DisplayAndAudioDevicesSupportedByInstaller, DeviceOperationType.Installation, unwrappedComponents);
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while selecting view on installation start.");
            }
            // Reached only after an exception, including one from a null collection, which is
            // logged first.
            return new ErrorStageViewModel(HandledExceptionType.ImpossibleCondition);
        }
    }
}
