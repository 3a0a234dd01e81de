namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Helpers
{
    public interface IRebootPendingReader
    {
        /// <summary>
        /// True when Windows waits for a reboot to finish an earlier installation or update.
        /// </summary>
        bool IsRebootPending();
    }
}
