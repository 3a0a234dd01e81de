namespace Installer.Core.Utilities.Logging
{
    /// <summary>
    /// Receives every line written to the installation details.
    /// </summary>
    public interface ILoggerObserver
    {
        void ReactOnNewLogMessage(LoggerMessage message);
    }
}
