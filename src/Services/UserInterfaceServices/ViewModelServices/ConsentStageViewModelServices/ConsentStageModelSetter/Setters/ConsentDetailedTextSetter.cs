using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter.Setters
{
    /// <summary>
    /// The detailed text starts collapsed; the user expands it with the details button.
    /// </summary>
    public class ConsentDetailedTextSetter : ISetter
    {
        public int SettingOrder => 3;

        public void Set(ConsentStageModel consentStageModel)
        {
            consentStageModel.DetailedText = consentStageModel.ConsentModel.ConsentDetailedText ?? string.Empty;
            consentStageModel.IsDetailedTextVisible = false;
        }
    }
}
