using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.ApplicationServices.SpecialModeServices.SpecialModeFinder;
using Installer.Services.BehaviourExecutor;
using Installer.Services.ComponentsServices.ComponentsCollector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsInstaller;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors;
using Installer.ViewModels;
using Installer.ViewModels.InstallerStages;
using Installer.Views;
using OperationResult = Installer.Core.Models.Enums.OperationResult;

namespace Installer.Services.ApplicationServices.SpecialModeServices.SpecialModeExecutor
{
    /// <summary>
    /// Runs the special mode the command line asks for. Silent (silentMode: install, silentFreshMode: clean install):
    /// no window; the pre-install checks, then the driver operation, then for an install, unless --noExtras, the extras
    /// that may be installed silently, and the process ends with the driver result's exit code, restarting first with
    /// --rebootRequired once the driver operation ran.
    /// Resume after a reboot (autoInstallMode): Initialize runs the stored operation on the progress stage of the main
    /// window; Completed and Failed end the process with the success and the failure code.
    /// </summary>
    public class SpecialModeExecutor : ISpecialModeExecutor
    {
        private readonly IArgsParserService _argsParserService;
        private readonly IDeviceBundleCollector _deviceBundleCollector;
        private readonly IPreInstallSilentModeChecker _preInstallSilentModeChecker;
        private readonly Func<IBehaviourExecutor> _behaviourExecutorFactory;
        private readonly IAppCloser _appCloser;
        private readonly IComponentsCollector _componentsCollector;
        private readonly IComponentsInstaller _componentsInstaller;

        public SpecialModeExecutor(
            IArgsParserService argsParserService,
            IDeviceBundleCollector deviceBundleCollector,
            IPreInstallSilentModeChecker preInstallSilentModeChecker,
            Func<IBehaviourExecutor> behaviourExecutorFactory,
            IAppCloser appCloser,
            IComponentsCollector componentsCollector,
            IComponentsInstaller componentsInstaller)
        {
            _argsParserService = argsParserService ?? throw new ArgumentNullException(nameof(argsParserService));
            _deviceBundleCollector = deviceBundleCollector ?? throw new ArgumentNullException(nameof(deviceBundleCollector));
            _preInstallSilentModeChecker = preInstallSilentModeChecker ?? throw new ArgumentNullException(nameof(preInstallSilentModeChecker));
            _behaviourExecutorFactory = behaviourExecutorFactory ?? throw new ArgumentNullException(nameof(behaviourExecutorFactory));
            _appCloser = appCloser ?? throw new ArgumentNullException(nameof(appCloser));
            _componentsCollector = componentsCollector ?? throw new ArgumentNullException(nameof(componentsCollector));
            _componentsInstaller = componentsInstaller ?? throw new ArgumentNullException(nameof(componentsInstaller));
        }

        /// <summary>
        /// The start window is never shown in a special mode.
        /// </summary>
        public Task StartSpecialModeIfNeededAsync(StartWindow startWindow)
        {
            return ExecuteAsync();
        }

        /// <summary>
        /// Does the work of <see cref="StartSpecialModeIfNeededAsync"/>; its signature has no WPF type, so the silent
        /// path runs in tests. Must start on the UI thread: the resume shows the main window before its first await.
        /// </summary>
        public async Task ExecuteAsync()
        {
            // Used when anything below throws, so the process does not stay alive without a window.
            WinExitCodes exitCode = WinExitCodes.Failure;
            bool restart = false;
            try
            {
                ParsedSwitches switches = _argsParserService.ParsedSwitches;
                if (switches.SilentMode || switches.SilentFreshMode)
                {
                    // The fresh mode wins when both are given.
                    DeviceOperationType operationType = switches.SilentFreshMode ? DeviceOperationType.CleanInstall : DeviceOperationType.Installation;
                    Logger.Message($"Silent mode: running {operationType}.");
                    bool driverStepRan;
                    (exitCode, driverStepRan) = await RunSilentAsync(operationType).ConfigureAwait(false);
                    restart = driverStepRan && switches.RebootRequired;
                }
                else
                {
                    AutoInstallModeValue autoInstallMode = AutoInstallModeValue.Parse(switches.AutoInstallMode);
                    if (autoInstallMode == null)
                    {
                        Logger.Warning("No special mode to execute.");
                        return;
                    }

                    Logger.Message($"Auto-install mode: {autoInstallMode.OperationType} at stage {autoInstallMode.Stage}.");
                    if (autoInstallMode.Stage == Constants.AutoInstallMode_InstallationStage_StartInstallation)
                    {
                        // The main window takes over from here and closes the app when the user finishes.
                        await DisplayProgressStageAsync(autoInstallMode.OperationType).ConfigureAwait(true);
                        return;
                    }

                    exitCode = autoInstallMode.Stage == Constants.AutoInstallMode_InstallationStage_Completed ? WinExitCodes.Success : WinExitCodes.Failure;
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while executing the special mode.");
            }

            _appCloser.CloseApp(andWindow: false, exitCode: exitCode, andRestart: restart);
        }

        /// <summary>
        /// The exit code of a silent run: the checker's code when a check fails, otherwise the operation's result;
        /// and whether the driver operation ran.
        /// </summary>
        private async Task<(WinExitCodes, bool)> RunSilentAsync(DeviceOperationType operationType)
        {
            ICollection<DeviceDataBundle> devices = await _deviceBundleCollector.DisplayAndAudioDevicesSupportedByInstaller;

            await _preInstallSilentModeChecker.StartCheckingInSilentAsync(devices).ConfigureAwait(false);
            if (_preInstallSilentModeChecker.ExitCodeOnFailure is WinExitCodes checkExitCode)
            {
                Logger.Error($"The silent {operationType} stopped before it began: a pre-install check failed.");
                return (checkExitCode, false);
            }

            IOperationResult result;
            using (IBehaviourExecutor behaviourExecutor = _behaviourExecutorFactory())
            {
                result = await behaviourExecutor.ExecuteBehaviourAsync(devices, operationType).ConfigureAwait(false);
            }

            Logger.Message($"The silent {operationType} ended: {result.OperationResult}, reboot {result.Reboot}.");
            if (result.OperationResult != OperationResult.Success)
            {
                return (WinExitCodes.Failure, true);
            }

            if (operationType != DeviceOperationType.Installation)
            {
                // As in the progress stage, extras come only with a plain install.
                Logger.Message($"No additional components are installed with {operationType}.");
            }
            else if (_argsParserService.ParsedSwitches.NoExtras)
            {
                Logger.Message("Skipping the installation of additional components.");
            }
            else
            {
                // A failed extra is logged by the installer; the exit code stays the driver's.
                await _componentsInstaller.InstallAsync(await _componentsCollector.AvailableExtras).ConfigureAwait(false);
            }

            return (result.Reboot == RebootType.NotRequired ? WinExitCodes.Success : WinExitCodes.RebootRequired, true);
        }

        /// <summary>
        /// The only part that touches WPF: shows the main window on the progress stage of the operation. Not inlined,
        /// so the silent path is compiled without loading WPF types.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task DisplayProgressStageAsync(DeviceOperationType operationType)
        {
            MainWindowViewModel mainWindowViewModel = MainWindowViewModel.Instance;
            App.InstallerMainWindow.DataContext = mainWindowViewModel;
            App.InstallerMainWindow.Show();

            // No extras are installed on resume: the choice made before the reboot is not stored.
            await mainWindowViewModel.DisplayStageAsync(
                new ProgressBarViewModel(_deviceBundleCollector.DisplayAndAudioDevicesSupportedByInstaller, operationType, new List<IComponent>()))
                .ConfigureAwait(true);
        }
    }
}
