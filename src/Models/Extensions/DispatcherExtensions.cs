using System;
using System.Windows.Threading;

namespace Installer.Models.Extensions
{
    /// <summary>
    /// Helpers for touching the UI from timer and observer threads.
    /// </summary>
    public static class DispatcherExtensions
    {
        /// <summary>
        /// Runs the action at once on the dispatcher's thread, otherwise waits for the dispatcher to run it.
        /// </summary>
        public static void InvokeIfRequired(this Dispatcher dispatcher, Action action)
        {
            if (dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }
    }
}
