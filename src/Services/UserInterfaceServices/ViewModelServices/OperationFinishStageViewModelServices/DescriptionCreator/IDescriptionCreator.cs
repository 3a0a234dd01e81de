/*
 * Declares the payload-to-string Create signature that both the success and failure creators
 * share.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator
{
    public interface IDescriptionCreator
    {
        string Create(OperationFinishPayLoad operationFinishPayLoad);
    }
}
