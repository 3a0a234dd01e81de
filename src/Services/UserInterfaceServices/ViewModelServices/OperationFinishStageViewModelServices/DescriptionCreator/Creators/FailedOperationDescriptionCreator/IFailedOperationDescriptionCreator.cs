/*
 * Declares Create, which turns an OperationFinishPayLoad into a string. Its sub-namespace holds
 * the general and error-code creators.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator.Creators.FailedOperationDescriptionCreator
{
    public interface IFailedOperationDescriptionCreator
    {
        string Create(OperationFinishPayLoad operationFinishPayLoad);
    }
}
