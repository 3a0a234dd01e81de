/*
 * Declares Set, a void call that receives the ConsentStageModel instance to fill in.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter
{
    public interface IConsentStageModelSetter
    {
        void Set(ConsentStageModel consentStageModel);
    }
}
