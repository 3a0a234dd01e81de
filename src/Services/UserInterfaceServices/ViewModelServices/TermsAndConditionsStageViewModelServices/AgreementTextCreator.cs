/*
 * Produces the agreement text for the terms stage. The base terms label is always included. For a
 * new-user install where the endurance gaming terms manager reports itself visible, the consent
 * text is appended after a blank line. Any exception falls back to the base text alone.
 */
using System;
using System.Threading.Tasks;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Services.UserInterfaceServices.ScenarioPreDefiner;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.TermsAndConditionsStageViewModelServices
{
    public class AgreementTextCreator : IAgreementTextCreator
    {
        private readonly IEgTermsManager _egTermsManager;
        private readonly IScenarioPreDefiner _scenarioPreDefiner;

        public AgreementTextCreator(IEgTermsManager egTermsManager, IScenarioPreDefiner scenarioPreDefiner)
        {
            _egTermsManager = egTermsManager;
            _scenarioPreDefiner = scenarioPreDefiner;
        }

        public async Task<string> CreateAsync()
        {
            try
            {
                var newUserScenario = await _scenarioPreDefiner.GetPotentialScenarioAsync()
                    .ConfigureAwait(false) == DeviceOperationType.NewUserInstall;

                // The && short-circuits, so the terms manager's IsVisible is awaited only for a
                // new-user install.
                var isEgConsentVisible = newUserScenario && await _egTermsManager.IsVisible;

                if (isEgConsentVisible)
                {
                    // The two newlines leave one blank line between the terms label and the
                    // endurance gaming consent text.
                    return $"{Lang.StartView_TermsAndConditionsTextLabel}\n\n{Lang.ConsentView_EnduranceGamingConsentText}";
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while creating installer agreement text. Returning default agreement.");
            }

            // Shared exit for every scenario other than a new-user install, for hidden consent and
            // after a logged exception.
            return Lang.StartView_TermsAndConditionsTextLabel;
        }
    }
}
