/*
 * Backs the uninstall stage, where the user picks which audio devices to uninstall drivers from.
 * The devices passed in are wrapped in an observable collection whose item flags drive the
 * checkboxes and the uninstall command's can-execute check. Before display, one task chooses
 * between a fixed message for a single device and a selection list for several. On uninstall, a
 * lazily built device list joins the selected devices with those the collector reports as having
 * the installer's driver in use, and a progress stage is shown that processes them with no
 * components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;
using Installer.Models.StageHelpers;
using Installer.MVVM.Common;
using Installer.Utilities;
using Installer.ViewModels.InstallerStages.Interfaces;
using Autofac;

namespace Installer.ViewModels.InstallerStages
{
    public class UninstallStageViewModel : BaseViewModel, IStageWithTasksBeforeDisplaying
    {
        private readonly UninstallModel _uninstallModel;

        /// <summary>
        /// Kept only so the constructor can validate it; the bound collection is built from it.
        /// </summary>
        private readonly ICollection<DeviceToUninstall> _devicesToUninstall;

        public override Models.Enums.LoadingBarStepType AssignedBarStepType { get; } = Models.Enums.LoadingBarStepType.PreInstall;

        public UninstallStageViewModel(ICollection<DeviceToUninstall> devicesToUninstall)
        {
            _devicesToUninstall = devicesToUninstall ?? throw new ArgumentNullException(nameof(devicesToUninstall));
            _uninstallModel = new UninstallModel();

            // Every device starts in the list shown to the user; selection lives in each item's
            // IsSelected flag.
            AvailableDevicesToUninstall = new TrulyObservableCollection<DeviceToUninstall>(_devicesToUninstall);

            SwitchSpecificDeviceToUninstallCheckboxCmd = new RelayCommand<DeviceToUninstall>(SwitchSpecificDeviceToUninstallCheckbox);
            // The uninstall command is enabled only while at least one device is selected.
            UninstallDriverCmd = new AsyncCommand(UninstallDriversAsync, CanUninstallDrivers);
            CloseAppCmd = new AsyncCommand<object>(obj => MainWindowViewModel.Instance.CloseAppAsync(obj));
        }

        public IRelayCommand<DeviceToUninstall> SwitchSpecificDeviceToUninstallCheckboxCmd { get; private set; }
        public IAsyncCommand UninstallDriverCmd { get; private set; }

        public IAsyncCommand<object> CloseAppCmd { get; private set; }

        #region Binding properties
        public string UninstallDescription
        {
            get => _uninstallModel.UninstallDescription ?? string.Empty;
            set
            {
                _uninstallModel.UninstallDescription = value;
                OnPropertyChanged(nameof(UninstallDescription));
            }
        }

        public bool IsUninstallMessageVisible
        {
            get => _uninstallModel.IsUninstallMessageVisible;
            set
            {
                _uninstallModel.IsUninstallMessageVisible = value;
                OnPropertyChanged(nameof(IsUninstallMessageVisible));
            }
        }

        public bool IsSelectionOfDevicesVisible
        {
            get => _uninstallModel.IsSelectionOfDevicesVisible;
            set
            {
                _uninstallModel.IsSelectionOfDevicesVisible = value;
                OnPropertyChanged(nameof(IsSelectionOfDevicesVisible));
            }
        }

        public TrulyObservableCollection<DeviceToUninstall> AvailableDevicesToUninstall { get; }

        public IEnumerable<Func<Task>> BeforeDisplayingTasksAsync
        {
            get
            {
                yield return SetUninstallModelAsync;
            }
        }
        #endregion

        /// <summary>
        /// Toggles the given device; a null argument would throw here.
        /// </summary>
        private static void SwitchSpecificDeviceToUninstallCheckbox(DeviceToUninstall deviceToUninstall)
        {
            deviceToUninstall.IsSelected = !deviceToUninstall.IsSelected;
        }

        private async Task UninstallDriversAsync()
        {
            // The list is built when the lazy value is requested, so it reflects the selection at
            // that moment.
            var devicesToUninstall = new AsyncLazy<ICollection<DeviceDataBundle>>(async () =>
            {
                var devices = new List<DeviceDataBundle>();

                var selectedDevicesToUninstall = AvailableDevicesToUninstall
                    .Where(dev => dev.IsSelected)
                    .Select(dev => dev.DeviceData).ToList();

                // Devices with the driver in use are added whether or not they are selected, and
                // entries present in both lists are not merged.
                var devicesSupportedByInstallerWithDriverInUse = await ContainerConfig.Container.Resolve<IDeviceBundleCollector>().AudioDevicesSupportedByInstallerWithDriverInUse;

                devices.AddRange(selectedDevicesToUninstall);
                devices.AddRange(devicesSupportedByInstallerWithDriverInUse);

                return devices;
            });

            // Built on a worker thread; both awaits resume on the UI context, where the stage is
            // shown. No components are passed, so only devices are processed.
            ProgressBarViewModel progressBarView = await Task.Run(() => new ProgressBarViewModel(devicesToUninstall, DeviceOperationType.Uninstall, new List<Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces.IComponent>())).ConfigureAwait(true);

            await MainWindowViewModel.Instance.DisplayStageAsync(progressBarView).ConfigureAwait(true);
        }

        /// <summary>
        /// For example, with three devices of which none is selected this returns false; checking
        /// any one makes it true.
        /// </summary>
        private bool CanUninstallDrivers()
        {
            return AvailableDevicesToUninstall.Any(dev => dev.IsSelected);
        }

        /// <summary>
        /// Writes go straight to the model, bypassing the property setters, so no change
        /// notification is raised; bindings only see these values if they read them after this task
        /// runs.
        /// </summary>
        private async Task SetUninstallModelAsync()
        {
            try
            {
                // it shouldn't happen
                if (AvailableDevicesToUninstall.Count is 0)
                {
                    await MainWindowViewModel.Instance.DisplayStageAsync(new ErrorStageViewModel(HandledExceptionType.GeneralTerminatingError)).ConfigureAwait(true);
                    return;
                }

                // With one device the selection list stays hidden and the forced-uninstall message
                // is shown instead.
                if (AvailableDevicesToUninstall.Count is 1)
                {
                    _uninstallModel.IsUninstallMessageVisible = true;
                    _uninstallModel.UninstallDescription = Lang.UninstallView_ForcedDriverUninstallLabel;
                }
                else if (AvailableDevicesToUninstall.Count > 1)
                {
                    _uninstallModel.IsSelectionOfDevicesVisible = true;
                    _uninstallModel.IsUninstallMessageVisible = false;
                }
            }
            catch (Exception e)
            {
                // The error is logged and swallowed, leaving the model at whatever state it had
                // reached.
                Logger.Exception(e, "Something went wrong while setting uninstall stage model.");
            }
        }
    }
}
