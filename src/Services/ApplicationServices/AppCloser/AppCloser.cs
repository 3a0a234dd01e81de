using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Installer.Core.Models.Enums;
using Installer.Core.Services.GeneralHelpers.SystemHelpers;
using Installer.Core.Utilities.Logging;
using Installer.Services.ApplicationServices.AppExitCodeSelector;

namespace Installer.Services.ApplicationServices.AppCloser
{
    /// <summary>
    /// The single way out of the process: every close maps its code through the exit-code selector
    /// and ends with Environment.Exit, so it works from any thread and never returns.
    /// </summary>
    public class AppCloser : IAppCloser
    {
        private readonly IAppExitCodeSelector _appExitCodeSelector;
        private readonly IProcessWrappers _processWrappers;

        public AppCloser(IAppExitCodeSelector appExitCodeSelector, IProcessWrappers processWrappers)
        {
            _appExitCodeSelector = appExitCodeSelector ?? throw new ArgumentNullException(nameof(appExitCodeSelector));
            _processWrappers = processWrappers ?? throw new ArgumentNullException(nameof(processWrappers));
        }

        public void CloseApp(bool andWindow = true, WinExitCodes exitCode = WinExitCodes.Failure, bool andRestart = false)
        {
            // Used if mapping the code fails, so the process still reports a failure.
            int code = (int)WinExitCodes.Failure;
            try
            {
                code = _appExitCodeSelector.GetExitCode(exitCode);
                Logger.Message($"Closing the application with exit code {code} ({exitCode}), restart: {andRestart}.");

                if (andWindow)
                {
                    HideWindows();
                }

                if (andRestart)
                {
                    RestartMachine();
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while closing the application.");
            }

            Environment.Exit(code);
        }

        /// <summary>
        /// Hides every window so nothing stays on screen while the process ends or the machine
        /// restarts. A busy UI thread is waited for briefly only, so the exit is never blocked.
        /// </summary>
        private static void HideWindows()
        {
            Application application = Application.Current;
            application?.Dispatcher.Invoke(() =>
            {
                foreach (Window window in application.Windows)
                {
                    window.Hide();
                }
            }, DispatcherPriority.Send, CancellationToken.None, TimeSpan.FromSeconds(2));
        }

        private void RestartMachine()
        {
            ProcessRunResult result = _processWrappers.Run(Path.Combine(Environment.SystemDirectory, "shutdown.exe"), "/r /t 0");
            if (result == null || result.ExitCode != 0)
            {
                Logger.Error($"Restarting the machine failed: {result?.Output ?? "the shutdown command did not start"}.");
            }
        }
    }
}
