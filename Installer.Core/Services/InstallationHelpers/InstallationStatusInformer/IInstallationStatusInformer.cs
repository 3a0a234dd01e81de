using Installer.Core.Models.Enums;

namespace Installer.Core.Services.InstallationHelpers.InstallationStatusInformer
{
    /// <summary>
    /// Tells every registered observer the current installation status.
    /// </summary>
    public interface IInstallationStatusInformer
    {
        /// <summary>
        /// Adds an observer of the status texts.
        /// </summary>
        void RegisterObserver(IInstallationStatusObserver observer);

        void NotifyObservers(InstallationStatus status);
    }
}
