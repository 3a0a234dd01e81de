/*
 * Lets the component be shown only when none of the three parsed command line switches read here
 * is set. The installer path is not consulted.
 */
using System;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaVisibilityChecker.Checkers
{
    public class CmdSwitchesChecker : IIdcaVisibilityChecker
    {
        private readonly IArgsParserService _argsParserService;

        public CmdSwitchesChecker(IArgsParserService argsParserService)
        {
            // Null is refused at construction because every check depends on this service.
            _argsParserService = argsParserService ?? throw new ArgumentNullException(nameof(argsParserService));
        }

        public bool CanBeVisible(string installerPath)
        {
            try
            {
                // The first switch that is set ends the evaluation, so later switches are not
                // read. An exception while reading them is logged and hides the component.
                return !IsNoExtrasModeEnabled() && !IsSilentModeEnabled() && !IsSilentFreshInstallEnabled();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex,
                    "Something went wrong while checking if IDCA component should be visible depending on command line switches.");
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
