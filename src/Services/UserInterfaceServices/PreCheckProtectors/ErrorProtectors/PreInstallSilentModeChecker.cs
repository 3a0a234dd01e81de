using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Utilities.Logging;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.PlatformPreparationChecker.Validators;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors
{
    /// <summary>
    /// Checks before a silent install: the platform validators, then the warning protectors, with no dialog; the first
    /// failure sets the exit code and is logged with the switch that skips it, if any.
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

        public PreInstallSilentModeChecker(IEnumerable<IPlatformValidator> platformValidators, IWarningPreInstallationProtector warningProtector)
        {
            _platformValidators = platformValidators;
            _warningProtector = warningProtector;
        }

        public WinExitCodes? ExitCodeOnFailure { get; private set; }

        public async Task StartCheckingInSilentAsync(ICollection<DeviceDataBundle> devicesToCheck)
        {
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

                var brokenProtector = (await _warningProtector.GetBrokenProtectorsAsync(devicesToCheck).ConfigureAwait(false)).FirstOrDefault();
                if (brokenProtector != null)
                {
                    ExitCodeOnFailure = brokenProtector.ExitCodeWhenError;
                    Logger.Error($"Pre-install protection {brokenProtector.GetType().Name} is broken; exit code {(int)brokenProtector.ExitCodeWhenError}.");
                    if (SwitchHints.TryGetValue(brokenProtector.ExceptionTypeWhenCannotContinue, out var hint))
                    {
                        Logger.Message(hint);
                    }
                }
            }
            catch (Exception e)
            {
                // The operation goes on: a check that cannot run does not block it.
                Logger.Exception(e, "Something went wrong while checking the system before the silent installation.");
            }
        }
    }
}
