namespace Installer.Models.InstallationStages
{
    /// <summary>
    /// State of the start-over stage: its description and whether a clean install was chosen over a repair.
    /// </summary>
    public class StartOverModel
    {
        public string StartOverDescription { get; set; }
        public bool IsCleanInstallCheckboxChecked { get; set; }
    }
}
