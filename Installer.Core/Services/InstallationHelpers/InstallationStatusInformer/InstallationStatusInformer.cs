using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities;

namespace Installer.Core.Services.InstallationHelpers.InstallationStatusInformer
{
    /// <summary>
    /// Maps a status to its text in the current UI language and calls every observer with it.
    /// Thread-safe; meant to be a single instance.
    /// </summary>
    public class InstallationStatusInformer : ObserverSubject<IInstallationStatusObserver>, IInstallationStatusInformer
    {
        public void NotifyObservers(InstallationStatus status)
        {
            string text = GetStatusText(status);
            NotifyEach(observer => observer.ReactOnInstallationStatus(text));
        }

        /// <summary>
        /// Read at call time, so the text follows the UI culture set at start-up.
        /// </summary>
        private static string GetStatusText(InstallationStatus status)
        {
            return status switch
            {
                InstallationStatus.InProgress => Lang.InstallationStatus_InProgress,
                InstallationStatus.Cancelling => Lang.InstallationStatus_Cancelling,
                _ => status.ToString()
            };
        }
    }
}
