using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;
using Installer.Models.Enums;
using Installer.Models.StageHelpers;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors;
using Installer.Services.UserInterfaceServices.ScenarioPreDefiner;
using Installer.ViewModels.InstallerStages.Interfaces;

namespace Installer.ViewModels.InstallerStages
{
    /// <summary>
    /// Shown while the devices are collected and checked after the terms (and consent); then moves
    /// on by itself to the uninstall stage (Uninstall switch), an error stage (a failed check), the
    /// start-over stage (a corrupted device, or the package's driver is already installed) or the
    /// update stage.
    /// </summary>
    public class PreparingDriversStageViewModel : BaseViewModel, IStageWithTasksAfterDisplaying
    {
        private readonly IDeviceBundleCollector _deviceBundleCollector = ContainerConfig.Container.Resolve<IDeviceBundleCollector>();
        private readonly IScenarioPreDefiner _scenarioPreDefiner = ContainerConfig.Container.Resolve<IScenarioPreDefiner>();
        private readonly IArgsParserService _argsParserService = ContainerConfig.Container.Resolve<IArgsParserService>();
        private readonly IPreInstallUiModeChecker _preInstallUiModeChecker = ContainerConfig.Container.Resolve<IPreInstallUiModeChecker>();

        private string _statusMessage = Lang.PreparingDriversView_CollectingDevicesLabel;

        public override LoadingBarStepType AssignedBarStepType => LoadingBarStepType.Setup;

        /// <summary>
        /// What is being done right now.
        /// </summary>
        public string StatusMessage
        {
            get => _statusMessage;
            set
            {
                _statusMessage = value;
                OnPropertyChanged(nameof(StatusMessage));
            }
        }

        public IEnumerable<Func<Task>> AfterDisplayingTasksAsync
        {
            get
            {
                yield return PrepareDriversAsync;
            }
        }

        private async Task PrepareDriversAsync()
        {
            BaseViewModel nextStage;
            try
            {
                // Awaiting the collector resumes on the UI thread, where the next stage is built.
                ICollection<DeviceDataBundle> devices = await _deviceBundleCollector.DisplayAndOtherDevicesSupportedByInstaller;
                Logger.Message($"Devices supported by the installer: {devices.Count}.");

                nextStage = await SelectNextStageAsync(devices);
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while preparing the drivers.");
                nextStage = new ErrorStageViewModel(HandledExceptionType.UnexpectedTechnicalError);
            }

            await MainWindowViewModel.Instance.DisplayStageAsync(nextStage).ConfigureAwait(true);
        }

        private async Task<BaseViewModel> SelectNextStageAsync(ICollection<DeviceDataBundle> devices)
        {
            if (_argsParserService.ParsedSwitches.Uninstall)
            {
                // Every device with the package's driver in use is offered, ticked; with a single
                // device the stage only confirms its removal.
                ICollection<DeviceDataBundle> devicesWithDriver = await _deviceBundleCollector.IntelDisplayDevicesSupportedByInstallerWithDriversInUse;
                if (devicesWithDriver.Count == 0)
                {
                    // The uninstall stage cannot show its own error stage before it is displayed.
                    return new ErrorStageViewModel(HandledExceptionType.GeneralTerminatingError);
                }

                return new UninstallStageViewModel(devicesWithDriver.Select(d => new DeviceToUninstall(d)).ToList());
            }

            // The pre-install checks stop on their first failure, whose stage (an error stage, or the start-over stage for a
            // corrupted device) replaces the next one.
            StatusMessage = _preInstallUiModeChecker.UiStatusBarMessage;
            await _preInstallUiModeChecker.StartCheckingWithUIAsync(devices).ConfigureAwait(true);
            if (_preInstallUiModeChecker.ViewModelOnFailure != null)
            {
                return _preInstallUiModeChecker.ViewModelOnFailure;
            }

            // A new user has none of the package vendor's drivers in use yet.
            DeviceOperationType scenario = await _scenarioPreDefiner.GetPotentialScenarioAsync().ConfigureAwait(true);
            if (scenario != DeviceOperationType.NewUserInstall && !_argsParserService.ParsedSwitches.Overwrite && await IsSameDriverInstalledAsync())
            {
                return new StartOverStageViewModel(isAnyDeviceCorrupted: false, wasAttemptToRepair: false);
            }

            return new UpdateStageViewModel();
        }

        /// <summary>
        /// True when every display device that runs the package vendor's driver already runs the
        /// package's version.
        /// </summary>
        private async Task<bool> IsSameDriverInstalledAsync()
        {
            ICollection<DeviceDataBundle> devicesWithDriver = await _deviceBundleCollector.IntelDisplayDevicesSupportedByInstallerWithDriversInUse;

            return devicesWithDriver.All(d => d.InfUsedByDevice?.DriverVersion != null
                                          && d.InfUsedByDevice.DriverVersion == d.MatchingInstallerInf?.DriverVersion);
        }
    }
}
