/*
 * Decides whether the Performance Log Users group checkbox appears on the terms stage. It appears
 * only in a new-user install, and then exactly when the endurance gaming terms manager reports
 * itself visible. Exceptions are logged and hide the checkbox.
 */
using System;
using System.Threading.Tasks;
using Installer.Core.Models.Enums;
using Installer.Core.Utilities.Logging;
using Installer.Services.UserInterfaceServices.ScenarioPreDefiner;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.TermsAndConditionsStageViewModelServices
{
    public class PerfLogGroupCheckboxDefiner : IPerfLogGroupCheckboxDefiner
    {
        private readonly IEgTermsManager _egTermsManager;
        private readonly IScenarioPreDefiner _scenarioPreDefiner;

        public PerfLogGroupCheckboxDefiner(IEgTermsManager egTermsManager, IScenarioPreDefiner scenarioPreDefiner)
        {
            _egTermsManager = egTermsManager;
            _scenarioPreDefiner = scenarioPreDefiner;
        }

        public async Task<bool> IsVisibleAsync()
        {
            try
            {
                var newUserScenario = await _scenarioPreDefiner.GetPotentialScenarioAsync()
                    .ConfigureAwait(false) == DeviceOperationType.NewUserInstall;

                // Any other scenario hides the checkbox without awaiting the terms manager.
                if (!newUserScenario)
                {
                    return false;
                }

                // This is the same condition AgreementTextCreator uses to append the consent text,
                // so the checkbox and that text follow the same rule.
                return await _egTermsManager.IsVisible;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while determining if \"Performance Log Users\" group should be visible.");
            }

            return false;
        }
    }
}
