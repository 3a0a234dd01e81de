/*
 * Sets up a single fatal path for uncaught exceptions. SetupExceptionHandling subscribes the three
 * handlers to the WPF dispatcher, the app domain and the task scheduler. The dispatcher and domain
 * handlers both go to CloseOnFatalError, which logs, may show a message box and then hands the
 * exit to the app closer. Each extra call to SetupExceptionHandling adds the handlers again.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;
using Installer.Services.ApplicationServices.AppCloser;

namespace Installer.Services.ApplicationServices.AppUnhandledExceptionHandler
{
    /// <summary>
    /// Logs every exception that escapes the code. One escaping on the UI thread or any other
    /// thread ends the app with UnknownError after telling the user (not in the silent modes); an
    /// unobserved task exception is only logged.
    /// </summary>
    public class AppUnhandledExceptionHandler : IAppUnhandledExceptionHandler
    {
        private readonly IAppCloser _appCloser;
        private readonly IArgsParserService _argsParserService;

        public AppUnhandledExceptionHandler(IAppCloser appCloser, IArgsParserService argsParserService)
        {
            _appCloser = appCloser ?? throw new ArgumentNullException(nameof(appCloser));
            _argsParserService = argsParserService ?? throw new ArgumentNullException(nameof(argsParserService));
        }

        public void SetupExceptionHandling(Application application)
        {
            application.DispatcherUnhandledException += OnDispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += OnDomainUnhandledException;
            TaskScheduler.UnobservedTaskException += OnUnobservedTaskException;
        }

        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled stops WPF from rethrowing it, so the closer below
            // decides the exit code.
            e.Handled = true;
            CloseOnFatalError(e.Exception, "Unhandled exception on the UI thread.");
        }

        private void OnDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; in that case the cast gives null, which is
            // passed on as it is.
            CloseOnFatalError(e.ExceptionObject as Exception, "Unhandled exception on a background thread.");
        }

        private static void OnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            // A forgotten task must not end the process; its error is kept in the log.
            Logger.Exception(e.Exception, "Unobserved task exception.");
            // Without SetObserved, the runtime's policy for unobserved task exceptions would still
            // apply after logging.
            e.SetObserved();
        }

        private void CloseOnFatalError(Exception exception, string message)
        {
            Logger.Exception(exception, message);

            // A failure while reading the switches or showing the box is caught here, so the close
            // below still runs.
            try
            {
                ParsedSwitches switches = _argsParserService.ParsedSwitches;
                if (!switches.SilentMode && !switches.SilentFreshMode)
                {
                    // MessageBox.Show blocks this thread until the user presses OK, so the process
                    // stays alive until then.
                    MessageBox.Show(Lang.ExceptionView_FatalFailureDescription, Lang.ExceptionView_FatalfailureHeader, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while showing the fatal error message.");
            }

            // Windows are hidden and Environment.Exit ends the process, so nothing after this call
            // runs.
            _appCloser.CloseApp(true, WinExitCodes.UnknownError);
        }
    }
}
