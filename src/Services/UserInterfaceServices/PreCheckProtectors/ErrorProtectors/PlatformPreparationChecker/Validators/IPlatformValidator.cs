/*
 * Declares IsPlatformPreparedAsync, an awaitable bool check over device bundles, plus
 * ViewModelOnFailure and ExitCodeOnError properties. Unlike the silent checker's exit code, this
 * exit code is not nullable.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.ViewModels.InstallerStages;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.PlatformPreparationChecker.Validators
{
    public interface IPlatformValidator
    {
        ErrorStageViewModel ViewModelOnFailure { get; }

        WinExitCodes ExitCodeOnError { get; }

        Task<bool> IsPlatformPreparedAsync(ICollection<DeviceDataBundle> devicesData);
    }
}
