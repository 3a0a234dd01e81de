/*
 * Shows the stage offered when the installed driver is the same as the packaged one or has
 * problems, and lets the user restart the driver operation. Two flags from the constructor pick
 * the description text. The repair command opens a ProgressBarViewModel for either a clean install
 * or a repair, depending on the checkbox. Each choice uses its own device source and an empty
 * component list. Neither operation type is Installation, so ProgressBarViewModel does not run the
 * extra components installer; the list ends up holding only the GFX blank component it adds.
 */
using Autofac;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Services.Collectors.DeviceCollector;
using Installer.Models.Enums;
using Installer.Models.InstallationStages;
using Installer.MVVM.Common;
using Installer.Services.ComponentsServices.ComponentsCollector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Utilities;
using System.Threading.Tasks;
using Installer.Core.Resources.Languages;

namespace Installer.ViewModels.InstallerStages
{
    public class StartOverStageViewModel : BaseViewModel
    {
        private readonly StartOverModel _startOverModel;
        public override LoadingBarStepType AssignedBarStepType => LoadingBarStepType.PreInstall;

        private readonly IDeviceBundleCollector _deviceBundleCollector = ContainerConfig.Container.Resolve<IDeviceBundleCollector>();

        // ==========================
        public StartOverStageViewModel(bool isAnyDeviceCorrupted, bool wasAttemptToRepair)
        {
            _startOverModel = new StartOverModel();
            // The command parameter is passed through unchanged to the main window's close
            // routine.
            CloseAppCmd = new AsyncCommand<object>(obj => SingletonBase<MainWindowViewModel>.Instance.CloseAppAsync(obj));
            RepairCmd = new AsyncCommand(RepairAsync);

            // The description is written straight to the model, because no view is bound yet
            // during construction.
            SetModel(isAnyDeviceCorrupted, wasAttemptToRepair);
        }

        public IAsyncCommand<object> CloseAppCmd { get; private set; }
        public IAsyncCommand RepairCmd { get; private set; }

        public string StartOverDescription
        {
            get => _startOverModel.StartOverDescription ?? string.Empty;
            set
            {
                _startOverModel.StartOverDescription = value;
                OnPropertyChanged(nameof(StartOverDescription));
            }
        }

        public bool IsCleanInstallCheckboxChecked
        {
            get => _startOverModel.IsCleanInstallCheckboxChecked;
            set
            {
                _startOverModel.IsCleanInstallCheckboxChecked = value;
                OnPropertyChanged(nameof(IsCleanInstallCheckboxChecked));
            }
        }

        private Task RepairAsync()
        {
            // The checkbox is read when the command runs, so the user can change it up to the
            // moment of clicking.
            BaseViewModel viewModel = IsCleanInstallCheckboxChecked
                ? GetViewModelForCleanInstall()
                : GetViewModelForRepair();

            return SingletonBase<MainWindowViewModel>.Instance.DisplayStageAsync(viewModel);
        }

        private BaseViewModel GetViewModelForCleanInstall()
        {
            // The device source is handed over without being awaited, and ProgressBarViewModel
            // awaits it itself. A clean install targets display and audio devices.
            return new ProgressBarViewModel(
                        _deviceBundleCollector.DisplayAndAudioDevicesSupportedByInstaller,
                        DeviceOperationType.CleanInstall,
                        new System.Collections.Generic.List<IComponent>());
        }

        private BaseViewModel GetViewModelForRepair()
        {
            // A repair targets only the display devices whose drivers are in use.
            return new ProgressBarViewModel(
                        _deviceBundleCollector.IntelDisplayDevicesSupportedByInstallerWithDriversInUse,
                        DeviceOperationType.Repair,
                        new System.Collections.Generic.List<IComponent>());
        }

        private void SetModel(bool isAnyDeviceCorrupted, bool wasAttemptToRepair)
        {
            // If both flags are true, the still-has-issues text is shown; if only a device is
            // corrupted, the problem-detected text is used. If neither flag is set, the
            // same-driver text appears. A repair attempt with no corrupted device matches no
            // branch, so the model's initial description stays and the getter maps null to an
            // empty string.
            if (isAnyDeviceCorrupted & wasAttemptToRepair)
            {
                _startOverModel.StartOverDescription = Lang.StillDriverIssuesView_Description;
            }
            else if (isAnyDeviceCorrupted && (!wasAttemptToRepair))
            {
                _startOverModel.StartOverDescription = Lang.CurrentDriverErrorView_DetectedSomeProblemsLabel;
            }
            else if ((!isAnyDeviceCorrupted) && (!wasAttemptToRepair))
            {
                _startOverModel.StartOverDescription = Lang.TheSameDriverInstallationView_Description;
            }
        }
    }
}
