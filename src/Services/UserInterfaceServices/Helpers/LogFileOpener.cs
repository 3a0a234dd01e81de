/*
 * Opens Logger.LogFilePath in the program the shell associates with it, on a thread-pool thread; a
 * failure to start is logged rather than thrown.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.UserInterfaceServices.Helpers
{
    /// <summary>
    /// Opens this run's log file in the program the shell associates with it.
    /// </summary>
    public class LogFileOpener : ILogFileOpener
    {
        public Task OpenLogFileAsync()
        {
            return Task.Run(() =>
            {
                try
                {
                    // Disposing frees only the process handle, so the viewer keeps running; a null
                    // result from the shell is skipped by using.
                    using (Process.Start(new ProcessStartInfo(Logger.LogFilePath) { UseShellExecute = true }))
                    {
                    }
                }
                catch (Exception e)
                {
                    Logger.Exception(e, "Something went wrong while opening the log file.");
                }
            });
        }
    }
}
