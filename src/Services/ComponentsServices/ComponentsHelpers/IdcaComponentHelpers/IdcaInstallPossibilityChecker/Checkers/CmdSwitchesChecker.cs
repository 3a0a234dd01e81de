/*
 * Allows the installation only when none of the three parsed command line switches read here is
 * set. The installer path plays no part in the answer.
 */
using System;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstallPossibilityChecker.Checkers
{
    public class CmdSwitchesChecker : IIdcaInstallPossibilityChecker
    {
        private readonly IArgsParserService _argsParserService;

        public CmdSwitchesChecker(IArgsParserService argsParserService)
        {
            // Fails at construction because every check reads this service.
            _argsParserService = argsParserService ?? throw new ArgumentNullException(nameof(argsParserService));
        }

        public bool IsPossible(string installerPath)
        {
            try
            {
                // Evaluation stops at the first switch that is set; with the no-extras switch on,
                // the silent flags are not read. Any exception while reading ParsedSwitches is
                // logged and gives false.
                return !IsNoExtrasModeEnabled() && !IsSilentModeEnabled() && !IsSilentFreshInstallEnabled();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex,
                    "Something went wrong while checking if IDCA installation is possible depending on command line switches");
            }

            return false;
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
