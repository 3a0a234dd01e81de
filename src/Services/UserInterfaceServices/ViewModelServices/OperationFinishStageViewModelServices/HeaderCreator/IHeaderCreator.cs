/*
 * Declares Create, which derives a header string from an OperationFinishPayLoad.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.HeaderCreator
{
    public interface IHeaderCreator
    {
        string Create(OperationFinishPayLoad operationFinishPayLoad);
    }
}
