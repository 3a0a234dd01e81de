namespace Installer.Models.Enums
{
    /// <summary>
    /// Step of the main window's loading bar that a stage stands for; None hides the bar.
    /// </summary>
    public enum LoadingBarStepType
    {
        None,
        PreInstall,
        Setup,
        Install,
        Done
    }
}
