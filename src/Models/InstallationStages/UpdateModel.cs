namespace Installer.Models.InstallationStages
{
    /// <summary>
    /// State of the update stage; UpdateStageViewModel raises the change notifications.
    /// </summary>
    public class UpdateModel
    {
        public bool IsCustomInstallationButtonVisible { get; set; }
        public bool IsSetupComponentsListVisible { get; set; }
        public bool IsInternetConnInfoVisible { get; set; }
        public string Description { get; set; }
    }
}
