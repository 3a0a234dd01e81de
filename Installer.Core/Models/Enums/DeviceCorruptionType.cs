namespace Installer.Core.Models.Enums
{
    /// <summary>
    /// Kinds of broken device state a device validator looks for.
    /// </summary>
    public enum DeviceCorruptionType
    {
        DeviceProblem
    }
}
