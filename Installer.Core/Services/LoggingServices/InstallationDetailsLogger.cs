using Installer.Core.Utilities;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.LoggingServices
{
    /// <summary>
    /// Wraps each line in a <see cref="LoggerMessage"/>, writes it to the log file and hands it to every observer.
    /// Thread-safe; meant to be a single instance.
    /// </summary>
    public class InstallationDetailsLogger : ObserverSubject<ILoggerObserver>, IInstallationDetailsLogger
    {
        public void Log(string message)
        {
            Logger.Message(message);
            var loggerMessage = new LoggerMessage(message);
            NotifyEach(observer => observer.ReactOnNewLogMessage(loggerMessage));
        }
    }
}
