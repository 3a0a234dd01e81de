/*
 * Allows the Eg component only when the parsed command line has none of the no-extras, silent or
 * silent fresh install switches set. It reports false if reading the switches throws.
 */
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker;
using System;
using System.Threading.Tasks;


namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker.Checkers
{
    public class CmdSwitchesChecker : IEgInstallPossibilityChecker
    {
        private readonly IArgsParserService _argsParserService;

        public CmdSwitchesChecker(
            IArgsParserService argsParserService
        )
        {
            // A null parser is rejected at construction, so the private readers below can use it
            // without null checks.
            _argsParserService = argsParserService ?? throw new ArgumentNullException(nameof(argsParserService));
        }

        public Task<bool> IsPossibleAsync(string installerPath)
        {
            return Task.Run(() =>
            {
                try
                {
                    // The && operator stops at the first switch it finds set. For example, with
                    // NoExtras set, the two silent switches are never read.
                    return !IsNoExtrasModeEnabled() && !IsSilentModeEnabled() && !IsSilentFreshInstallEnabled();
                }
                catch (Exception exc)
                {
                    Logger.Exception(exc, "Something went wrong while checking if Endurance Gaming installation is possible depending on command line switches");
                }

                // Reached only after an exception has been logged.
                return false;
            });
        }

        private bool IsNoExtrasModeEnabled()
        {
            return _argsParserService.ParsedSwitches.NoExtras;
        }

        private bool IsSilentModeEnabled()
        {
            return _argsParserService.ParsedSwitches.SilentMode;
        }

        private bool IsSilentFreshInstallEnabled()
        {
            return _argsParserService.ParsedSwitches.SilentFreshMode;
        }

    }
}
