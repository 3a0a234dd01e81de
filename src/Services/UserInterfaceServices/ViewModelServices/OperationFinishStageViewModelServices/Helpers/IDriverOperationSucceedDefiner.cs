/*
 * Declares an IsOperationSucceed signature identical to the components definer's, taking the same
 * payload type.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers
{
    public interface IDriverOperationSucceedDefiner
    {
        bool IsOperationSucceed(OperationFinishPayLoad operationFinishPayLoad);
    }
}
