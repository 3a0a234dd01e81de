namespace Installer.Models.InstallationStages
{
    /// <summary>
    /// State of the uninstall stage: a forced-removal message for one device or a selection for several.
    /// </summary>
    public class UninstallModel
    {
        public string UninstallDescription { get; set; }
        public bool IsUninstallMessageVisible { get; set; }
        public bool IsSelectionOfDevicesVisible { get; set; }
    }
}
