using Installer.Core.Resources.Languages;
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter.Setters
{
    /// <summary>
    /// Shows the details button only when there is a detailed text to expand.
    /// </summary>
    public class DetailsBtnSetter : IDetailsBtnSetter
    {
        public void Set(ConsentStageModel consentStageModel)
        {
            consentStageModel.DetailsBtnLabel = Lang.ConsentView_DetailsBtnLabel;
            consentStageModel.IsDetailsBtnVisible = !string.IsNullOrEmpty(consentStageModel.DetailedText);
        }
    }
}
