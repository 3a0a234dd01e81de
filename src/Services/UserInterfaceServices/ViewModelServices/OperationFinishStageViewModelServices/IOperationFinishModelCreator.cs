/*
 * Declares Create, which builds an OperationFinishModel from the same payload type the header and
 * description creators take.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices
{
    public interface IOperationFinishModelCreator
    {
        OperationFinishModel Create(OperationFinishPayLoad operationFinishPayLoad);
    }
}
