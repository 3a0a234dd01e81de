using System;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ApplicationServices.SpecialModeServices.SpecialModeFinder
{
    /// <summary>
    /// A special mode is wanted for the silent switches (silentMode, silentFreshMode) and for a known
    /// autoInstallMode value, which the RunOnce entry passes to resume an operation after a reboot.
    /// </summary>
    public class SpecialModeFinder : ISpecialModeFinder
    {
        private readonly IArgsParserService _argsParserService;

        public SpecialModeFinder(IArgsParserService argsParserService)
        {
            _argsParserService = argsParserService ?? throw new ArgumentNullException(nameof(argsParserService));
        }

        public bool IsAnySpecialModeToExecute()
        {
            try
            {
                ParsedSwitches switches = _argsParserService.ParsedSwitches;
                if (switches.SilentMode || switches.SilentFreshMode)
                {
                    return true;
                }

                if (AutoInstallModeValue.Parse(switches.AutoInstallMode) != null)
                {
                    return true;
                }

                // An unknown value would leave the executor nothing to run, so the normal mode starts instead.
                if (switches.AutoInstallMode != null)
                {
                    Logger.Warning($"Unknown auto-install mode '{switches.AutoInstallMode}' is ignored.");
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while looking for a special mode.");
            }

            return false;
        }
    }
}
