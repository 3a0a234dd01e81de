/*
 * Selects the view after the terms are agreed without consulting the scenario. It looks for an
 * IIdsaComponent among the available extras. It returns the consent stage with ConsentType.Idca
 * only when such a component exists, the consent checker reports no earlier acceptance and the
 * component can be shown on the UI. Otherwise it returns the preparing-drivers stage.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models.Enums;
using Installer.Core.Utilities.Logging;
using Installer.Models.Enums;
using Installer.Services.ComponentsServices.ComponentsCollector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idsa;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;
using Installer.ViewModels;
using Installer.ViewModels.InstallerStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.TermsAndConditionsStageViewModelServices.AfterTermsAgreeViewSelector
{
    public class AfterTermsAgreeViewSkippingDCASelector : IAfterTermsAgreeViewSelector
    {
        private readonly IComponentsCollector _componentsCollector;
        private readonly IIcipConsentRegKeyChecker _icipConsentRegKeyChecker;

        public AfterTermsAgreeViewSkippingDCASelector(IComponentsCollector componentsCollector, IIcipConsentRegKeyChecker icipConsentRegKeyChecker)
        {
            _componentsCollector = componentsCollector;
            _icipConsentRegKeyChecker = icipConsentRegKeyChecker;
        }

        public async Task<BaseViewModel> SelectViewAfterTermsAgreementAsync()
        {
            try
            {
                var idsaComponent = (await _componentsCollector.AvailableExtras)
                    .FirstOrDefault(c => c is IIdsaComponent) as IIdsaComponent;

                // The conditions short-circuit left to right. Without the component neither the
                // consent check nor CanDisplayOnUi runs, and an already accepted consent skips
                // CanDisplayOnUi.
                if (idsaComponent is not null &&
                    !_icipConsentRegKeyChecker.IsConsentAlreadyAccepted() &&
                    idsaComponent.CanDisplayOnUi())
                {
                    return new ConsentStageViewModel(ConsentType.Idca);
                }

                // Covers a missing component, accepted consent, or a component that cannot be
                // shown.
                return new PreparingDriversStageViewModel();
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while selecting view after terms agreement.");
            }

            // Exceptions from collecting extras or from the checks are logged and lead to the
            // error stage instead of propagating.
            return new ErrorStageViewModel(HandledExceptionType.UnexpectedTechnicalError);
        }
    }
}
