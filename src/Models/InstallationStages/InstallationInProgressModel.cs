using System.Collections.Generic;
using Installer.Core.Utilities.Logging;

namespace Installer.Models.InstallationStages
{
    /// <summary>
    /// State of the progress stage. Nothing sets the progress value, so the bar starts (and stays) indeterminate.
    /// </summary>
    public class InstallationInProgressModel
    {
        /// <summary>
        /// Starts empty, because log lines are added to it directly.
        /// </summary>
        public ICollection<LoggerMessage> InstallationDetails { get; set; } = new List<LoggerMessage>();

        /// <summary>
        /// Visible until the user cancels.
        /// </summary>
        public bool IsInstallationCancelButtonVisible { get; set; } = true;

        public int CurrentProgressValue { get; set; }
        public bool IsIndeterminate { get; set; } = true;
        public bool AreInstallationDetailsDisplayed { get; set; }
        public string CurrentInstallationStatusMessage { get; set; }
    }
}
