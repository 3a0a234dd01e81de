/*
 * Shows the reboot-with-auto-install button when two conditions hold. The first blank graphics
 * driver component in the payload must carry a DriverResult, and that result's Windows API return
 * code must be one of two listed codes. The operation's success or failure is not consulted.
 */
using Installer.Core.Models.Results;
using Installer.Models.InstallationStages;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters
{
    public class RebootWithAutoInstallBtnSetter : ISetter
    {
        /// <summary>
        /// Matched against DriverResult.WinApiReturnCode. The second value is an unsigned hex
        /// literal; unchecked lets it be cast into the int list, where it is stored as a negative
        /// number.
        /// </summary>
        private static readonly ICollection<int> ErrorsHandledByAutoReboot = new List<int> { 1072, unchecked((int)0xE0000217) };

        public void Set(OperationFinishPayLoad operationFinishPayLoad, OperationFinishModel operationFinishModel)
        {
            if (operationFinishPayLoad == null)
            {
                throw new ArgumentNullException(nameof(operationFinishPayLoad));
            }

            if (operationFinishModel == null)
            {
                throw new ArgumentNullException(nameof(operationFinishModel));
            }

            // Only the first blank driver component is inspected; any later ones are ignored. If
            // there is none, the as-cast yields null and nothing is set.
            var blankGfxDriver = operationFinishPayLoad.InstalledComponents.FirstOrDefault(c => c is IGfxBlankComponent) as IGfxBlankComponent;

            if (blankGfxDriver != null)
            {
                // The result must be a DriverResult specifically. Any other ComponentResult type
                // skips the button.
                if (blankGfxDriver.ComponentResult is DriverResult driverResult && NeedsAutoReboot(driverResult))
                {
                    operationFinishModel.IsRebootWithAutoInstallButtonVisible = true;
                }
            }
        }

        private static bool NeedsAutoReboot(DriverResult driverResult)
        {
            // A missing return code means no auto reboot. Otherwise the code is compared with each
            // listed value in turn.
            return driverResult.WinApiReturnCode.HasValue && ErrorsHandledByAutoReboot.Any(t => t.Equals(driverResult.WinApiReturnCode.Value));
        }
    }
}
