using Installer.Core.Models.Enums;

namespace Installer.Core.Models.Results
{
    /// <summary>
    /// Outcome of a driver operation, with the code the Windows driver tool returned.
    /// </summary>
    public class DriverResult : IOperationResult
    {
        public DriverResult(Enums.OperationResult operationResult, RebootType reboot, int? winApiReturnCode)
        {
            OperationResult = operationResult;
            Reboot = reboot;
            WinApiReturnCode = winApiReturnCode;
        }

        public Enums.OperationResult OperationResult { get; }
        public RebootType Reboot { get; }
        public int? WinApiReturnCode { get; }
    }
}
