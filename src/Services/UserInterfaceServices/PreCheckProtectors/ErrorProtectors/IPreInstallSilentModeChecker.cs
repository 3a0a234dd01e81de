/*
 * Declares StartCheckingInSilentAsync over device bundles and exposes ExitCodeOnFailure, a
 * nullable WinExitCodes that may hold no code at all.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Models.Enums;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors
{
    public interface IPreInstallSilentModeChecker
    {
        WinExitCodes? ExitCodeOnFailure { get; }

        Task StartCheckingInSilentAsync(ICollection<DeviceDataBundle> devicesToCheck);
    }
}
