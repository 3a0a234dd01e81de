/*
 * Starts the IgccNext launcher from a fixed path under Program Files. It either runs the launcher
 * now through the app runner or registers it to run once after the next reboot. A missing launcher
 * file makes it return without logging. Any exception is logged rather than rethrown.
 */
using Installer.Core.Services.AppRunner;
using Installer.Core.Utilities.Logging;
using Installer.Services.UserInterfaceServices.Helpers;
using System;
using System.IO;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers
{
    public class IgccNextLauncher : IIgccNextLauncher
    {
        private readonly IAppRunner _appRunner;
        private readonly ISystemStartupConfigurator _systemStartupConfigurator;

        public IgccNextLauncher(IAppRunner appRunner, ISystemStartupConfigurator systemStartupConfigurator)
        {
            _appRunner = appRunner;
            _systemStartupConfigurator = systemStartupConfigurator;
        }

        public void Launch(bool afterReboot)
        {
            try
            {
                // Environment.SpecialFolder.ProgramFiles follows the process bitness, so a 32-bit
                // process on 64-bit Windows resolves the x86 Program Files folder.
                var launcherPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
                    Constants.IgccNextLauncherSubPath, Constants.IgccNextLauncherFileName);

                if (!File.Exists(launcherPath))
                {
                    return;
                }

                // With afterReboot the launcher is only registered for the next startup and is not
                // started now.
                if (afterReboot)
                {
                    _systemStartupConfigurator.ConfigureRunOnceForApp(launcherPath);
                    return;
                }

                Logger.Message($"Launching IGCC Next. Path = \"{launcherPath}\".");

                // A false return from Run is only logged. Launch returns nothing, so the caller
                // cannot see the failure.
                if (!_appRunner.Run(launcherPath))
                {
                    Logger.Error("Launching IGCC Next failed");
                }
                else
                {
                    Logger.Message("Launching IGCC Next succeed");
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while getting path of the Igcc Next launcher");
            }
        }
    }
}
