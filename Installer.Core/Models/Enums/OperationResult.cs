/*
 * Outcome codes carried by IOperationResult: success, failure, or no device for the driver.
 */
namespace Installer.Core.Models.Enums
{
    public enum OperationResult
    {
        Success,
        Failure,
        NoDeviceForDriver
    }
}
