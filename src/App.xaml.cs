/*
 * Starts the WPF installer application and picks how it runs. On startup it installs exception
 * handling through a resolved service. The InitialiseApp handler runs a startup preparer and,
 * depending on its three-valued result, opens a start window in a special or normal mode, closes
 * the app, or does nothing. In normal mode, gathering installer data begins only after the start
 * window first renders: a hardware rescan runs first, then several resolved services start their
 * work. Every dependency comes from the shared ContainerConfig.Container, so that container must
 * be ready before any of these handlers run.
 */
using Autofac;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Readers.AdvertsReader;
using Installer.Core.Services.Readers.AdvertsReader.AdvertsImagesReader;
using Installer.Core.Utilities.Logging;
using Installer.Core.WindowsApi.CfgMgr32Api;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.ApplicationServices.AppExitCodeSelector;
using Installer.Services.ApplicationServices.AppStartupPreparer;
using Installer.Services.ApplicationServices.AppUnhandledExceptionHandler;
using Installer.Services.ApplicationServices.SpecialModeServices.SpecialModeExecutor;
using Installer.Services.ApplicationServices.SpecialModeServices.SpecialModeFinder;
using Installer.Services.ComponentsServices.ComponentsCollector;
using Installer.Services.UserInterfaceServices.ViewModelServices.StartWindowsViewModelServices.CoreFamilyDefiner;
using Installer.Services.UserInterfaceServices.ViewModelServices.TermsAndConditionsStageViewModelServices;
using Installer.Views;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace Installer
{
    public partial class App : Application
    {
        /// <summary>
        /// Backing field for InstallerMainWindow, filled on first access and reused afterwards.
        /// </summary>
        private static MainWindow _installerMainWindow;

        public App()
        {
            // Hooked up in the constructor so exception handling is in place when Startup is
            // raised.
            Startup += App_Startup;
        }

        /// <summary>
        /// A WPF window belongs to the thread that creates it, so the first access to this property
        /// should happen on the UI thread.
        /// </summary>
        public static MainWindow InstallerMainWindow => _installerMainWindow ??= new MainWindow();

        private static void StartCollectingDataInBackground(object sender, EventArgs e)
        {
            // The continuation is registered with default options, so the services start after the
            // rescan task finishes, whether or not the rescan threw.
            Task.Run(CfgMgr32Api.ScanForHardwareChanges)
                .ContinueWith(s => { return StartRequiredServicesAsync(); });
        }

        private static Task<bool> StartRequiredServicesAsync()
        {
            return Task.Run(() =>
            {
                // Each call starts one operation held by a resolved service, one after another on
                // a thread-pool thread. The task returns true once all five Start calls have
                // returned, without waiting for those operations to finish.
                ContainerConfig.Container.Resolve<ICoreFamilyDefiner>().NewestPlatformCoreFamily.Start();
                ContainerConfig.Container.Resolve<IComponentsCollector>().AvailableExtras.Start();
                ContainerConfig.Container.Resolve<IEgTermsManager>().IsVisible.Start();
                ContainerConfig.Container.Resolve<IAdvertsImagesReader>().AdvertImageModels.Start();
                ContainerConfig.Container.Resolve<IAdvertsFactsReader>().AdvertFactModels.Start();

                return true;
            });
        }

        private static void ShowFatalErrorDetailedMessageBox(Exception ex)
        {
            // Shows the full exception text, including its stack trace, and uses the localized
            // installer name as the caption.
            MessageBox.Show(ex.ToString(), Lang.InventedName_InstallerNameLabel, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        ///     Runs a special mode if there is any to execute.
        /// </summary>
        /// <param name="startWindow">
        ///     The start window.
        /// </param>
        /// <returns>
        ///     A value determining whether was been a special mode invoked or not.
        /// </returns>
        private static bool RunSpecialModeIfNeeded(StartWindow startWindow)
        {
            if (ContainerConfig.Container.Resolve<ISpecialModeFinder>().IsAnySpecialModeToExecute())
            {
                // The asynchronous call is not awaited, so true is returned as soon as the special
                // mode has been started.
                ContainerConfig.Container.Resolve<ISpecialModeExecutor>().StartSpecialModeIfNeededAsync(startWindow);
                return true;
            }

            return false;
        }

        /// <summary>
        ///     Default entry to instal/uninstall/upgrade/repair if no special mode requested.
        /// </summary>
        private static void RunNormalMode(StartWindow startWindow)
        {
            // Subscribing before Show attaches the handler in time for the first render, so the
            // background work begins only after the window's content is drawn.
            startWindow.ContentRendered += StartCollectingDataInBackground;
            startWindow.Show();
        }

        private void App_Startup(object sender, StartupEventArgs e)
        {
            // Passes this application instance so the handler can attach to its events.
            ContainerConfig.Container.Resolve<IAppUnhandledExceptionHandler>().SetupExceptionHandling(this);
        }

        private void InitialiseApp(object sender, StartupEventArgs e)
        {
            try
            {
                // The app does not exit when windows close, so moving from the start window to
                // later windows cannot end the process by itself. Something must call Shutdown
                // explicitly.
                Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;

                // Nullable result: true opens the start window, null means preparation failed and
                // the app is closed, and false takes no action in this method.
                var doWeHaveToRunNormalMode = ContainerConfig.Container.Resolve<IAppStartupPreparer>().ExecuteOperations();

                if (doWeHaveToRunNormalMode == true)
                {
                    var startWindow = new StartWindow();

                    var specialModeWasInvoked = RunSpecialModeIfNeeded(startWindow);

                    // When no special mode was found, the same start window is shown in normal
                    // mode.
                    if (specialModeWasInvoked == false)
                    {
                        RunNormalMode(startWindow);
                    }
                }
                else if (doWeHaveToRunNormalMode == null)
                {
                    // An error occurred.
                    ContainerConfig.Container.Resolve<IAppCloser>().CloseApp();
                }
            }
            catch (Exception ex)
            {
                // Any exception during startup is logged, shown to the user, and then ends the
                // process at once with the exit code chosen for an unknown error.
                Logger.Exception(ex);
                ShowFatalErrorDetailedMessageBox(ex);

                Environment.Exit(ContainerConfig.Container.Resolve<IAppExitCodeSelector>().GetExitCode(WinExitCodes.UnknownError));
            }
        }
    }
}
