namespace Installer.Models
{
    /// <summary>
    /// State of the main window: loading-bar steps and labels, titles and versions.
    /// MainWindowViewModel wraps it and raises the change notifications.
    /// </summary>
    public class MainWindowModel
    {
        public bool IsPreInstallStep { get; set; }
        public bool IsSetupStep { get; set; }
        public bool IsInstallStep { get; set; }
        public bool IsDoneStep { get; set; }
        public bool IsLoadingBar { get; set; }
        public string Version { get; set; }
        public string ApplicationTitle { get; set; }
        public string ApplicationName { get; set; }
        public string InstallerVersion { get; set; }
        public string PreInstallStepLabel { get; set; }
        public string InstallStepLabel { get; set; }
        public string SetupStepLabel { get; set; }
    }
}
