using Installer.Core.Models.Enums;

namespace Installer.Services.ApplicationServices.AppExitCodeSelector
{
    public interface IAppExitCodeSelector
    {
        /// <summary>
        /// The number the process returns (and the UI shows) for the given outcome.
        /// </summary>
        int GetExitCode(WinExitCodes exitCode);
    }
}
