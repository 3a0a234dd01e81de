using System;
using System.Collections.Generic;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.InstallationHelpers.InstallationStatusInformer
{
    /// <summary>
    /// Maps a status to its text in the current UI language and calls every observer with it.
    /// Thread-safe; meant to be a single instance.
    /// </summary>
    public class InstallationStatusInformer : IInstallationStatusInformer
    {
        private readonly object _observersLock = new object();
        private readonly List<IInstallationStatusObserver> _observers = new List<IInstallationStatusObserver>();

        public void RegisterObserver(IInstallationStatusObserver observer)
        {
            lock (_observersLock)
            {
                if (observer != null && !_observers.Contains(observer))
                {
                    _observers.Add(observer);
                }
            }
        }

        public void NotifyObservers(InstallationStatus status)
        {
            string text = GetStatusText(status);

            IInstallationStatusObserver[] observers;
            lock (_observersLock)
            {
                observers = _observers.ToArray();
            }

            foreach (IInstallationStatusObserver observer in observers)
            {
                try
                {
                    observer.ReactOnInstallationStatus(text);
                }
                catch (Exception e)
                {
                    Logger.Exception(e, "Something went wrong while passing the installation status to an observer.");
                }
            }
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
