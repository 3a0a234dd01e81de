/*
 * Copies the consent header into the stage model; it runs first among the ordered setters.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter.Setters
{
    public class ConsentHeaderSetter : ISetter
    {
        public int SettingOrder => 1;

        public void Set(ConsentStageModel consentStageModel)
        {
            // A null header becomes empty.
            consentStageModel.Header = consentStageModel.ConsentModel.ConsentHeader ?? string.Empty;
        }
    }
}
