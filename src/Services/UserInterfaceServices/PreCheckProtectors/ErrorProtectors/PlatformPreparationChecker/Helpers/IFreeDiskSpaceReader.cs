namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.PlatformPreparationChecker.Helpers
{
    public interface IFreeDiskSpaceReader
    {
        /// <summary>
        /// Bytes free for the current user on the drive Windows is installed on.
        /// </summary>
        long GetSystemDriveFreeSpace();
    }
}
