using System;
using System.Diagnostics;
using Installer.Core.Services.GeneralHelpers.SystemHelpers;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.AppRunner
{
    /// <summary>
    /// Starts the application through the desktop shell (explorer.exe), so it runs with the signed-in user's
    /// normal rights instead of the installer's elevated ones.
    /// </summary>
    public class AppRunner : IAppRunner
    {
        private readonly IProcessWrappers _processWrappers;

        public AppRunner(IProcessWrappers processWrappers)
        {
            _processWrappers = processWrappers;
        }

        public bool Run(string appPath)
        {
            try
            {
                using (var process = _processWrappers.StartProcess(new ProcessStartInfo("explorer.exe", $"\"{appPath}\"")))
                {
                    return process != null;
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while running \"{appPath}\".");
            }

            return false;
        }
    }
}
