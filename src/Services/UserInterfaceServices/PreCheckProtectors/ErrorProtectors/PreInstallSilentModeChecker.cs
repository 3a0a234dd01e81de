/*
 * Runs the silent-install checks in a fixed order and records the exit code of the first failure
 * in ExitCodeOnFailure. The platform validators run first, one after another, then the first
 * broken warning protector is taken, then the driver versions are compared. Each failure returns
 * at once, so later checks never run. Callers read ExitCodeOnFailure only after the returned task
 * completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.PlatformPreparationChecker.Validators;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors
{
    /// <summary>
    /// Checks before a silent install: the platform validators, the warning protectors, with no dialog, then for a plain
    /// install (not the fresh one) and unless --overwrite the driver version; the first failure sets the exit code and is
    /// logged with the switch that skips it, if any.
    /// </summary>
    public class PreInstallSilentModeChecker : IPreInstallSilentModeChecker
    {
        // Hints for the checks a command-line switch skips.
        private static readonly IReadOnlyDictionary<HandledExceptionType, string> SwitchHints = new Dictionary<HandledExceptionType, string>
        {
            { HandledExceptionType.DriverDigitalSignatureMissing, Constants.DriverDigitalSignatureMissingMessage },
            { HandledExceptionType.ExtrasDigitalSignatureMissing, Constants.ExtrasDigitalSignatureMissingMessage }
        };

        private readonly IEnumerable<IPlatformValidator> _platformValidators;
        private readonly IWarningPreInstallationProtector _warningProtector;
        private readonly IArgsParserService _argsParserService;
        private readonly IDeviceBundleCollector _deviceBundleCollector;

        public PreInstallSilentModeChecker(IEnumerable<IPlatformValidator> platformValidators, IWarningPreInstallationProtector warningProtector,
            IArgsParserService argsParserService, IDeviceBundleCollector deviceBundleCollector)
        {
            _platformValidators = platformValidators;
            _warningProtector = warningProtector;
            _argsParserService = argsParserService;
            _deviceBundleCollector = deviceBundleCollector;
        }

        /// <summary>
        /// Null means every check passed, a switch skipped the version check, or an exception
        /// stopped the checks before any failure.
        /// </summary>
        public WinExitCodes? ExitCodeOnFailure { get; private set; }

        public async Task StartCheckingInSilentAsync(ICollection<DeviceDataBundle> devicesToCheck)
        {
            // Cleared first so that a failure from an earlier call does not carry over into this
            // one.
            ExitCodeOnFailure = null;
            try
            {
                foreach (var validator in _platformValidators)
                {
                    if (!await validator.IsPlatformPreparedAsync(devicesToCheck).ConfigureAwait(false))
                    {
                        ExitCodeOnFailure = validator.ExitCodeOnError;
                        Logger.Error($"Platform check {validator.GetType().Name} failed; exit code {(int)validator.ExitCodeOnError}.");
                        return;
                    }
                }

                // Only the first broken protector is used; any others are not reported.
                var brokenProtector = (await _warningProtector.GetBrokenProtectorsAsync(devicesToCheck).ConfigureAwait(false)).FirstOrDefault();
                if (brokenProtector != null)
                {
                    ExitCodeOnFailure = brokenProtector.ExitCodeWhenError;
                    Logger.Error($"Pre-install protection {brokenProtector.GetType().Name} is broken; exit code {(int)brokenProtector.ExitCodeWhenError}.");
                    // Only the two signature cases have a hint naming the switch that skips them;
                    // other failures log just the exit code.
                    if (SwitchHints.TryGetValue(brokenProtector.ExceptionTypeWhenCannotContinue, out var hint))
                    {
                        Logger.Message(hint);
                    }

                    return;
                }

                ParsedSwitches switches = _argsParserService.ParsedSwitches;
                // With SilentFreshMode or Overwrite set, the version comparison is skipped and
                // ExitCodeOnFailure stays null.
                if (!switches.SilentFreshMode && !switches.Overwrite)
                {
                    await CheckDriverVersionAsync().ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                // The operation goes on: a check that cannot run does not block it.
                Logger.Exception(e, "Something went wrong while checking the system before the silent installation.");
            }
        }

        /// <summary>
        /// Fails when every display device that runs the package vendor's driver already runs the package's version or a
        /// newer one.
        /// </summary>
        private async Task CheckDriverVersionAsync()
        {
            var devicesWithDriver = await _deviceBundleCollector.IntelDisplayDevicesSupportedByInstallerWithDriversInUse;
            // The check passes unless every device has a package version at or below its in-use
            // one. For example, with package 5000 and in-use 4900, CompareTo is 1, so All is false
            // and there is no failure. A null package version makes ?. yield null, and null <= 0
            // is false, so that also passes. An empty list returns early because All would be
            // true.
            if (devicesWithDriver.Count == 0 || !devicesWithDriver.All(d => d.MatchingInstallerInf.DriverVersion?.CompareTo(d.InfUsedByDevice.DriverVersion) <= 0))
            {
                return;
            }

            // Failure is used both when the versions are equal and when the installed one is
            // newer.
            ExitCodeOnFailure = WinExitCodes.Failure;
            // Package versions are non-null here, since a null one ends the check above. For
            // example, with package 5000 and devices at 5000 and 5100, one CompareTo is negative,
            // so the older-driver message is logged.
            bool isOlder = devicesWithDriver.Any(d => d.MatchingInstallerInf.DriverVersion.CompareTo(d.InfUsedByDevice.DriverVersion) < 0);
            Logger.Error(isOlder ? Constants.OlderDriverMessage : Constants.TheSameDriverIsInstalledMessage);
            Logger.Message(Constants.DriverOverwriteMessage);
        }
    }
}
