using Installer.Core.Models.Enums;

namespace Installer.Services.ApplicationServices.AppExitCodeSelector
{
    /// <summary>
    /// Every outcome returns its own WinExitCodes value, which follows the Windows codes where the
    /// name says so.
    /// </summary>
    public class AppExitCodeSelector : IAppExitCodeSelector
    {
        public int GetExitCode(WinExitCodes exitCode)
        {
            return (int)exitCode;
        }
    }
}
