/*
 * Arranges for an Install to resume automatically after a reboot, then closes the app with a
 * reboot-initiated exit code and a restart. It first asks the startup configurator to register a
 * run-once auto-install task that starts at the installation stage and passes "/unsigned". Only
 * when that request returns true does it close the app and report true. A false answer, or any
 * exception, which is logged, returns false.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Utilities.Logging;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.UserInterfaceServices.Helpers;
using System;
using System.Threading.Tasks;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers
{
    public class AutoRebootDefiner : IAutoRebootDefiner
    {
        private readonly IAppCloser _appCloser;
        private readonly ISystemStartupConfigurator _systemStartupConfigurator;

        public AutoRebootDefiner(IAppCloser appCloser, ISystemStartupConfigurator systemStartupConfigurator)
        {
            // Both dependencies are null-checked here, so a missing one fails when the object is
            // built rather than on first use.
            _appCloser = appCloser ?? throw new ArgumentNullException(nameof(appCloser));
            _systemStartupConfigurator = systemStartupConfigurator ?? throw new ArgumentNullException(nameof(systemStartupConfigurator));
        }

        public async Task<bool> ExecuteAutoRebootAsync()
        {
            try
            {
                // ConfigureAwait(true) resumes on the captured context, such as the UI thread,
                // before the app is closed.
                var isAutoRebootRequestSucceed = await _systemStartupConfigurator.ConfigureRunOnceTaskForAutoInstallAsync(
                    DeviceOperationType.Install,
                    Constants.AutoInstallMode_InstallationStage_StartInstallation,
                    new[] { "/unsigned" })
                    .ConfigureAwait(true);

                if (isAutoRebootRequestSucceed)
                {
                    // Called only after the run-once task was registered, so the restarted system
                    // has the auto-install entry to run.
                    _appCloser.CloseApp(andWindow: true, WinExitCodes.ERROR_SUCCESS_REBOOT_INITIATED, andRestart: true);
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while executing automatic reboot.");
            }
            return false;
        }
    }
}
