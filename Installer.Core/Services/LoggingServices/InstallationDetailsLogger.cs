using System;
using System.Collections.Generic;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.LoggingServices
{
    /// <summary>
    /// Wraps each line in a <see cref="LoggerMessage"/>, writes it to the log file and hands it to every observer.
    /// Thread-safe; meant to be a single instance.
    /// </summary>
    public class InstallationDetailsLogger : IInstallationDetailsLogger
    {
        private readonly object _observersLock = new object();
        private readonly List<ILoggerObserver> _observers = new List<ILoggerObserver>();

        public void RegisterObserver(ILoggerObserver observer)
        {
            lock (_observersLock)
            {
                if (observer != null && !_observers.Contains(observer))
                {
                    _observers.Add(observer);
                }
            }
        }

        public void Log(string message)
        {
            Logger.Message(message);
            var loggerMessage = new LoggerMessage(DateTime.Now, message);

            ILoggerObserver[] observers;
            lock (_observersLock)
            {
                observers = _observers.ToArray();
            }

            // Observers are called outside the lock so one of them may log again without a deadlock.
            foreach (ILoggerObserver observer in observers)
            {
                try
                {
                    observer.ReactOnNewLogMessage(loggerMessage);
                }
                catch (Exception e)
                {
                    Logger.Exception(e, "Something went wrong while passing an installation detail to an observer.");
                }
            }
        }
    }
}
