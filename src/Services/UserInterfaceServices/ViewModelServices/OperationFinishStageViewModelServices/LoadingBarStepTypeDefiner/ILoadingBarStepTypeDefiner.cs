/*
 * Declares Define, which picks a LoadingBarStepType from an OperationFinishPayLoad.
 * IInstallationStage exposes a value of that same type.
 */
using Installer.Models.Enums;
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.LoadingBarStepTypeDefiner
{
    public interface ILoadingBarStepTypeDefiner
    {
        LoadingBarStepType Define(OperationFinishPayLoad operationFinishPayLoad);
    }
}
