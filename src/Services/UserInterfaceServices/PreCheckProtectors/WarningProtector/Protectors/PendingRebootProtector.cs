/*
 * Wraps the reboot reader as a warning protector: the protection is broken exactly when a reboot
 * is pending, whatever devices are passed.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Helpers;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Protectors
{
    /// <summary>
    /// Broken when Windows waits for a reboot from an earlier installation or update.
    /// </summary>
    public class PendingRebootProtector : IWarningPreInstallProtector
    {
        private readonly IRebootPendingReader _rebootPendingReader;

        public PendingRebootProtector(IRebootPendingReader rebootPendingReader)
        {
            _rebootPendingReader = rebootPendingReader;
        }

        public HandledExceptionType ExceptionTypeWhenCannotContinue => HandledExceptionType.RebootRequired;

        /// <summary>
        /// Unlike the downgrade protector, this one reports a dedicated reboot-required exit code.
        /// </summary>
        public WinExitCodes ExitCodeWhenError => WinExitCodes.RebootRequired;

        public Task<bool> IsProtectionBrokenAsync(ICollection<DeviceDataBundle> deviceToCheck)
        {
            // The device collection is ignored; the registry read runs on a worker thread, and any
            // exception from it surfaces through the returned task.
            return Task.Run(_rebootPendingReader.IsRebootPending);
        }

        public PreProtectionBrokenModel CreateProtectorModel()
        {
            return new PreProtectionBrokenModel(Lang.ExceptionView_RebootRequiredHeader, Lang.ExceptionView_RebootRequiredDescription);
        }
    }
}
