/*
 * Chooses which stage view model follows acceptance of the terms. Only a new-user install can lead
 * to the Idca consent stage. That also needs an IIdcaComponent among the available extras, consent
 * not yet recorded as accepted by the checker, and the component reporting that it can be shown.
 * Every other path returns the preparing-drivers stage, and an exception gives the error stage for
 * an unexpected technical error.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models.Enums;
using Installer.Core.Utilities.Logging;
using Installer.Models.Enums;
using Installer.Services.ComponentsServices.ComponentsCollector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;
using Installer.Services.UserInterfaceServices.ScenarioPreDefiner;
using Installer.ViewModels;
using Installer.ViewModels.InstallerStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.TermsAndConditionsStageViewModelServices.AfterTermsAgreeViewSelector
{
    public class AfterTermsAgreeViewSelector : IAfterTermsAgreeViewSelector
    {
        private readonly IComponentsCollector _componentsCollector;
        private readonly IIcipConsentRegKeyChecker _icipConsentRegKeyChecker;
        private readonly IScenarioPreDefiner _scenarioPreDefiner;

        public AfterTermsAgreeViewSelector(IComponentsCollector componentsCollector, IIcipConsentRegKeyChecker icipConsentRegKeyChecker, IScenarioPreDefiner scenarioPreDefiner)
        {
            _componentsCollector = componentsCollector;
            _icipConsentRegKeyChecker = icipConsentRegKeyChecker;
            _scenarioPreDefiner = scenarioPreDefiner;
        }

        public async Task<BaseViewModel> SelectViewAfterTermsAgreementAsync()
        {
            try
            {
                var scenario = await _scenarioPreDefiner.GetPotentialScenarioAsync();

                // Any scenario other than a new-user install skips consent without awaiting the
                // extras at all.
                if (scenario != DeviceOperationType.NewUserInstall)
                {
                    return new PreparingDriversStageViewModel();
                }

                // Takes the first extra that implements IIdcaComponent; the as cast yields null
                // when none does.
                var idcaComponent = (await _componentsCollector.AvailableExtras)
                    .FirstOrDefault(c => c is IIdcaComponent) as IIdcaComponent;

                if (idcaComponent is not null)
                {
                    // Checked before CanDisplayOnUi, so an already accepted consent never shows
                    // the stage again, whatever the component reports.
                    if (_icipConsentRegKeyChecker.IsConsentAlreadyAccepted())
                    {
                        return new PreparingDriversStageViewModel();
                    }

                    if (idcaComponent.CanDisplayOnUi())
                    {
                        return new ConsentStageViewModel(ConsentType.Idca);
                    }
                }

                // Reached when no Idca component exists or when it cannot be shown on the UI.
                return new PreparingDriversStageViewModel();
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while selecting view after terms agreement.");
            }

            // Returned only when the scenario lookup, the extras collection or one of the checks
            // throws.
            return new ErrorStageViewModel(HandledExceptionType.UnexpectedTechnicalError);
        }
    }
}
