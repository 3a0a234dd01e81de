/*
 * Declares Create with the same payload-to-string signature as the failed-operation description
 * creator.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator.Creators.SucceedOperationDescriptionCreator
{
    public interface ISucceedOperationDescriptionCreator
    {
        string Create(OperationFinishPayLoad operationFinishPayLoad);
    }
}
