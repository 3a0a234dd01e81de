/*
 * Error view for the reboot-required case, offering three buttons. The first registers an
 * automatic install to run after reboot, the second reboots now, and the third closes with
 * RebootRequired. For the automatic option, a run-once startup task is requested for an
 * installation stage with the "/unsigned" argument. When that succeeds, the app closes with
 * Success and a restart. When it returns false or throws, an ErrorStageViewModel for
 * AutomaticRebootFailed is built and shown through the main window view model.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.MVVM.Common;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.UserInterfaceServices.Helpers;
using Installer.Utilities;
using Installer.ViewModels;
using Installer.ViewModels.InstallerStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader.Loaders
{
    /// <summary>
    /// Resolved by ExceptionViewLoader through HandledExceptionType.RebootRequired.
    /// </summary>
    public class AutoRebootRequired : IExceptionViewable
    {
        private readonly IAppCloser _appCloser;
        private readonly ISystemStartupConfigurator _systemStartupConfigurator;

        public AutoRebootRequired(IAppCloser appCloser, ISystemStartupConfigurator systemStartupConfigurator)
        {
            _appCloser = appCloser;
            _systemStartupConfigurator = systemStartupConfigurator;
        }

        public string Header => Lang.ExceptionView_RebootRequiredHeader;

        public string Description => Lang.ExceptionView_RebootRequiredDescription;

        /// <summary>
        /// Each read builds a new dictionary and new command objects. The key order is auto
        /// install, reboot now, then OK.
        /// </summary>
        public Dictionary<string, ICommand> Buttons => new Dictionary<string, ICommand>
        {
            {
                Lang.AutoRebootRequiredView_AutoInstallBtnLabel,
                new AsyncCommand(ExecuteAutoRebootAsync)
            },
            {
                Lang.Common_RebootNow,
                new RelayCommand(Reboot)
            },
            {
                Lang.Common_OkLabel,
                new RelayCommand(() => _appCloser.CloseApp(andWindow: true, ExitCode))
            }
        };

        /// <summary>
        /// Used by the OK button, and by ExceptionViewLoader when it builds the exit-code text.
        /// </summary>
        public WinExitCodes ExitCode => WinExitCodes.RebootRequired;

        public HandledExceptionType HandledExceptionType => HandledExceptionType.RebootRequired;

        private async Task ExecuteAutoRebootAsync()
        {
            try
            {
                // ConfigureAwait(true) resumes on the captured context, so the following CloseApp
                // and UI calls run there.
                bool result = await _systemStartupConfigurator.ConfigureRunOnceTaskForAutoInstallAsync(DeviceOperationType.Installation, Constants.AutoInstallMode_InstallationStage_StartInstallation,
                    new[] { "/unsigned" }).ConfigureAwait(true);
                // Only a true result closes and restarts. A false result falls through to the
                // failure screen below, just as an exception does.
                if (result)
                {
                    _appCloser.CloseApp(andWindow: true, WinExitCodes.Success, andRestart: true);
                    return;
                }
            }
            catch (System.Exception e)
            {
                Logger.Exception(e, "Something went wrong while executing automatic reboot.");
            }

            // The view model for the failure screen is constructed on a thread-pool thread. It is
            // then awaited back on the captured context before being displayed.
            var stage = await Task.Run(() => new ErrorStageViewModel(HandledExceptionType.AutomaticRebootFailed)
                    ).ConfigureAwait(true);
            await MainWindowViewModel.Instance.DisplayStageAsync(stage).ConfigureAwait(true);
        }

        private void Reboot()
        {
            // Unlike the OK button, this restarts and uses CompleteOperation rather than
            // RebootRequired as the exit code.
            _appCloser.CloseApp(andWindow: true, exitCode: WinExitCodes.CompleteOperation, andRestart: true);
        }
    }
}
