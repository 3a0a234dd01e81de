/*
 * Declares Create, which produces a string from a DeviceOperationType alone, with no error code
 * input.
 */
using Installer.Core.Models.Enums;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator.Creators.FailedOperationDescriptionCreator.Creators
{
    public interface IGeneralCreator
    {
        string Create(DeviceOperationType deviceOperationType);
    }
}
