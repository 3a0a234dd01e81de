using System;
using System.Diagnostics;
using Installer.Core.Services.InstallationHelpers.InstallationStatusInformer;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.LoggingServices
{
    /// <summary>
    /// Writes each installation status to the Windows Application event log.
    /// </summary>
    public class EventLogObserver : IInstallationStatusObserver
    {
        /// <summary>
        /// Event source of the installer; Windows creates it on first write when the process runs elevated.
        /// </summary>
        private const string EventSource = "GraphicsDriverInstaller";

        public void ReactOnInstallationStatus(string status, params string[] messageParameters)
        {
            try
            {
                string text = messageParameters?.Length > 0
                    ? $"{status} {string.Join(" ", messageParameters)}"
                    : status;
                EventLog.WriteEntry(EventSource, text, EventLogEntryType.Information);
            }
            catch (Exception e)
            {
                // No event log (not elevated, or not Windows): the status is still in the log file.
                Logger.Exception(e, "Something went wrong while writing the installation status to the event log.");
            }
        }
    }
}
