/*
 * Shape shared by driver and component results: the outcome and the reboot need.
 */
using Installer.Core.Models.Enums;

namespace Installer.Core.Models.Results
{
    public interface IOperationResult
    {
        Enums.OperationResult OperationResult { get; }
        RebootType Reboot { get; }
    }
}
