/*
 * Declares Create, which produces a string from a DeviceOperationType plus an int Windows API
 * error code.
 */
using Installer.Core.Models.Enums;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator.Creators.FailedOperationDescriptionCreator.Creators
{
    public interface IWinErrorCodeDetailsCreator
    {
        string Create(DeviceOperationType deviceOperationType, int winApiErrorCode);
    }
}
