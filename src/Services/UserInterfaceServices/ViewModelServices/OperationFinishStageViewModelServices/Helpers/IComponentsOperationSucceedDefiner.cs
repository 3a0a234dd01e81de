/*
 * Declares IsOperationSucceed, a synchronous bool verdict read from an OperationFinishPayLoad.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers
{
    public interface IComponentsOperationSucceedDefiner
    {
        bool IsOperationSucceed(OperationFinishPayLoad operationFinishPayLoad);
    }
}
