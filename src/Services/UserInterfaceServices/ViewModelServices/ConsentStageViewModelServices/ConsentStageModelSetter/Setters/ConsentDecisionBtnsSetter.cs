/*
 * Sets the fixed accept and decline labels from the language resources, independent of the consent
 * model.
 */
using Installer.Core.Resources.Languages;
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter.Setters
{
    /// <summary>
    /// Labels of the accept and decline buttons.
    /// </summary>
    public class ConsentDecisionBtnsSetter : ISetter
    {
        /// <summary>
        /// Runs last among the ordered setters; its output depends on none of them.
        /// </summary>
        public int SettingOrder => 4;

        public void Set(ConsentStageModel consentStageModel)
        {
            consentStageModel.AcceptBtnLabel = Lang.ConsentView_AcceptBtnLabel;
            consentStageModel.DeclineBtnLabel = Lang.ConsentView_DeclineBtnLabel;
        }
    }
}
