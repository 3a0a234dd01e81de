namespace Installer.Core.Services.InstallationHelpers.InstallationStatusInformer
{
    /// <summary>
    /// Receives the installation status text (already localized).
    /// </summary>
    public interface IInstallationStatusObserver
    {
        void ReactOnInstallationStatus(string status, params string[] messageParameters);
    }
}
