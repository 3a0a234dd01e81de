/*
 * Stores observers in registration order, with no way to remove one. NotifyEach copies the list
 * under the lock and calls each observer on the calling thread.
 */
using System;
using System.Collections.Generic;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Utilities
{
    /// <summary>
    /// Thread-safe list of observers; they are called outside the lock, so one of them may notify again.
    /// </summary>
    public abstract class ObserverSubject<TObserver>
    {
        private readonly object _observersLock = new object();
        private readonly List<TObserver> _observers = new List<TObserver>();

        public void RegisterObserver(TObserver observer)
        {
            lock (_observersLock)
            {
                _observers.Add(observer);
            }
        }

        protected void NotifyEach(Action<TObserver> notify)
        {
            TObserver[] observers;
            lock (_observersLock)
            {
                // Because of the snapshot, an observer registered during notification is not
                // called until the next round.
                observers = _observers.ToArray();
            }

            foreach (TObserver observer in observers)
            {
                try
                {
                    notify(observer);
                }
                catch (Exception e)
                {
                    // A throwing observer is logged, and the remaining observers are still
                    // notified.
                    Logger.Exception(e, $"Something went wrong while notifying an observer of {GetType().Name}.");
                }
            }
        }
    }
}
