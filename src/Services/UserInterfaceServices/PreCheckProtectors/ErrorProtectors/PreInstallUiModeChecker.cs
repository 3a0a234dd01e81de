/*
 * Runs the pre-install checks in a fixed order and stops at the first one that fails, leaving the
 * stage to show in ViewModelOnFailure. Platform validators run first and supply their own failure
 * stage. Next, the user sees one dialog per broken warning protector, and declining any of them
 * gives an error stage. Last come the device validators, where any corruption gives the start-over
 * stage. An exception is logged and the check ends with whatever was set before it, which is null
 * in each case shown, so the operation goes ahead.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.DeviceCorruptionChecker.Validators;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.PlatformPreparationChecker.Validators;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Helpers;
using Installer.ViewModels;
using Installer.ViewModels.InstallerStages;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors
{
    /// <summary>
    /// Checks before a driver operation with a window: the platform validators, then a dialog for each broken warning
    /// protector, stopping on the first failure; then the device validators, a corrupted device leading to the start-over
    /// stage.
    /// </summary>
    public class PreInstallUiModeChecker : IPreInstallUiModeChecker
    {
        /// <summary>
        /// Enumerated in injection order; the first failing validator decides the result.
        /// </summary>
        private readonly IEnumerable<IPlatformValidator> _platformValidators;
        private readonly IWarningPreInstallationProtector _warningProtector;
        private readonly IEnumerable<IDeviceValidator> _deviceValidators;
        private readonly IProtectorDialogDisplayer _dialogDisplayer;

        public PreInstallUiModeChecker(IEnumerable<IPlatformValidator> platformValidators, IWarningPreInstallationProtector warningProtector,
            IEnumerable<IDeviceValidator> deviceValidators, IProtectorDialogDisplayer dialogDisplayer)
        {
            _platformValidators = platformValidators;
            _warningProtector = warningProtector;
            _deviceValidators = deviceValidators;
            _dialogDisplayer = dialogDisplayer;
        }

        public string UiStatusBarMessage => Lang.PreparingDriversView_CheckingSystemLabel;

        /// <summary>
        /// Null when every check passed or the user chose to continue past each warning.
        /// </summary>
        public BaseViewModel ViewModelOnFailure { get; private set; }

        public async Task StartCheckingWithUIAsync(ICollection<DeviceDataBundle> devicesToCheck)
        {
            // Reset first so that a failure from an earlier run does not carry over.
            ViewModelOnFailure = null;
            try
            {
                foreach (var validator in _platformValidators)
                {
                    if (!await validator.IsPlatformPreparedAsync(devicesToCheck).ConfigureAwait(false))
                    {
                        Logger.Error($"Platform check {validator.GetType().Name} failed.");
                        ViewModelOnFailure = validator.ViewModelOnFailure;
                        return;
                    }
                }

                // The broken protectors are only gathered after every platform validator has
                // passed.
                foreach (var protector in await _warningProtector.GetBrokenProtectorsAsync(devicesToCheck).ConfigureAwait(false))
                {
                    // Each dialog waits for the user; declining one skips the remaining warnings
                    // and every device check.
                    if (!_dialogDisplayer.AskToContinue(protector.CreateProtectorModel()))
                    {
                        Logger.Message($"The user did not continue past the pre-install warning {protector.GetType().Name}.");
                        ViewModelOnFailure = new ErrorStageViewModel(protector.ExceptionTypeWhenCannotContinue);
                        return;
                    }
                }

                // Run only after the user has accepted every warning, or when there were none.
                foreach (var validator in _deviceValidators)
                {
                    if (await validator.IsDeviceCorruptedAsync().ConfigureAwait(false))
                    {
                        Logger.Warning($"Device corruption found: {validator.DeviceCorruptionType}.");
                        // The corruption type is only logged; every device validator leads to the
                        // same start-over stage.
                        ViewModelOnFailure = new StartOverStageViewModel(isAnyDeviceCorrupted: true, wasAttemptToRepair: false);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                // The operation goes on: a check that cannot run does not block it.
                Logger.Exception(e, "Something went wrong while checking the system before the driver operation.");
            }
        }
    }
}
