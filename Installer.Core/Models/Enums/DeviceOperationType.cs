namespace Installer.Core.Models.Enums
{
    /// <summary>
    /// The driver operation, or the scenario, the installer runs. Names of one operation share one value.
    /// </summary>
    public enum DeviceOperationType
    {
        Install = 0,
        Installation = Install,
        Uninstall = 1,
        Uninstallation = Uninstall,
        Repair = 2,
        CleanInstall = 3,
        Reinstallation = CleanInstall,
        OnlineInstall = 4,
        NewUserInstall = 5
    }
}
