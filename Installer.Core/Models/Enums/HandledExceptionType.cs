namespace Installer.Core.Models.Enums
{
    /// <summary>
    /// Selects the error screen shown by the error stage.
    /// </summary>
    public enum HandledExceptionType
    {
        UnspecifiedProblem,
        GeneralTerminatingError,
        BoardNotSupportedWhileUpdatingDriversWillRebootNow,
        RebootRequired,
        AutomaticRebootFailed,
        DowngradeDriverTypeFailed,
        DriverDigitalSignatureMissing,
        ExtrasDigitalSignatureMissing,
        ExtrasInstallationFailed,
        UnexpectedTechnicalError,
        ImpossibleCondition
    }
}
