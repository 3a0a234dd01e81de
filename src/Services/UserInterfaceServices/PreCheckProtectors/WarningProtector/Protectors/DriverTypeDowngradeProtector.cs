/*
 * Flags a downgrade when, for a single device, the package's matching display INF is legacy while
 * the INF the device uses now is a display INF that is not legacy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Protectors
{
    /// <summary>
    /// Broken when the package's legacy display INF would replace a DCH display driver in use.
    /// </summary>
    public class DriverTypeDowngradeProtector : IWarningPreInstallProtector
    {
        public HandledExceptionType ExceptionTypeWhenCannotContinue => HandledExceptionType.DowngradeDriverTypeFailed;

        /// <summary>
        /// No dedicated exit code here; the generic failure code is reported.
        /// </summary>
        public WinExitCodes ExitCodeWhenError => WinExitCodes.Failure;

        public Task<bool> IsProtectionBrokenAsync(ICollection<DeviceDataBundle> deviceToCheck)
        {
            // Both tests apply to the same bundle, so a device missing either INF, or with a
            // non-display INF, never counts; the check is quick and runs synchronously.
            return Task.FromResult(deviceToCheck.Any(bundle =>
                bundle.MatchingInstallerInf is DisplayInfFile packageInf && packageInf.IsLegacyInfFile() &&
                bundle.InfUsedByDevice is DisplayInfFile infInUse && !infInUse.IsLegacyInfFile()));
        }

        public PreProtectionBrokenModel CreateProtectorModel()
        {
            return new PreProtectionBrokenModel(Lang.ExceptionView_DriverTypeDowngradeFailedHeader, Lang.ExceptionView_DriverTypeDowngradeFailedDescription);
        }
    }
}
