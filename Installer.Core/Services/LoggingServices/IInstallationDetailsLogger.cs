using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.LoggingServices
{
    /// <summary>
    /// The user-visible feed of installation details; each line also goes to the log file.
    /// </summary>
    public interface IInstallationDetailsLogger
    {
        /// <summary>
        /// Adds an observer of new lines.
        /// </summary>
        void RegisterObserver(ILoggerObserver observer);

        void Log(string message);
    }
}
