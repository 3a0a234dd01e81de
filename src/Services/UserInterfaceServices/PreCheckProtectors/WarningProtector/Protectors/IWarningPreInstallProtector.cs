/*
 * Describes one warning check. IsProtectionBrokenAsync tests device bundles, two properties supply
 * a HandledExceptionType and a WinExitCodes value, and CreateProtectorModel builds a
 * PreProtectionBrokenModel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Protectors
{
    public interface IWarningPreInstallProtector
    {
        HandledExceptionType ExceptionTypeWhenCannotContinue { get; }
       
        WinExitCodes ExitCodeWhenError { get; }

        Task<bool> IsProtectionBrokenAsync(ICollection<DeviceDataBundle> deviceToCheck);

        PreProtectionBrokenModel CreateProtectorModel();
    }
}
