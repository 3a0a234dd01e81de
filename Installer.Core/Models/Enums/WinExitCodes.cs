namespace Installer.Core.Models.Enums
{
    /// <summary>
    /// Exit codes of the process; values follow the Windows system error codes where a name says so.
    /// </summary>
    public enum WinExitCodes
    {
        Success = 0,
        Failure = 1,
        Successfully_Installed_Partially = 2,
        Ended_By_User_Canceling = 1223,
        UnknownError = 1627,
        Unexpected_Error = 1603,
        ERROR_SUCCESS_REBOOT_INITIATED = 1641,
        Successfully_Installed_And_Rebooted = 0,
        Requested_Reboot = 3010,
        RebootRequired = 3010,
        CompleteOperation = 0,
        DriverDigitalSignatureMissing = 3,
        ExtrasDigitalSignatureMissing = 4
    }
}
