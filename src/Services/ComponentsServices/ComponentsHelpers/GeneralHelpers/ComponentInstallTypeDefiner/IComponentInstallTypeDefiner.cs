namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.ComponentInstallTypeDefiner
{
    /// <summary>
    /// Defines if installer existing in installer path is a fresh install or update
    /// </summary>
    public interface IComponentInstallTypeDefiner
    {
        /// <summary>
        /// Decides from the installer at this path; paired with IsUpdate for the other case.
        /// </summary>
        bool IsFreshInstall(string installerPath);

        bool IsUpdate(string installerPath);
    }
}
