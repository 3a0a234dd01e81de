using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter.Setters
{
    /// <summary>
    /// Sets information for button which expands detailed info. This class had to be created, because detailed text button should be defined last, because is seems to break displaying buttons.
    /// </summary>
    public interface IDetailsBtnSetter
    {
        void Set(ConsentStageModel consentStageModel);
    }
}
