using Installer.Core.Models.Enums;

namespace Installer.Services.ApplicationServices.AppCloser
{
    public interface IAppCloser
    {
        /// <summary>
        /// Ends the process with the exit code mapped by the exit-code selector; hides the windows
        /// first when <paramref name="andWindow"/> is set and restarts the machine when
        /// <paramref name="andRestart"/> is set. It does not return.
        /// </summary>
        void CloseApp(bool andWindow = true, WinExitCodes exitCode = WinExitCodes.Failure, bool andRestart = false);
    }
}
