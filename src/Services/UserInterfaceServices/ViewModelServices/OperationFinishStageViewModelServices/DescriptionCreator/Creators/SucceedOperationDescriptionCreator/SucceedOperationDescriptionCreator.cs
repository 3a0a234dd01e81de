/*
 * Chooses the description shown after a successful operation. It looks up a creator function by
 * operation type. If a reboot is required, every mapped type returns the reboot-required message.
 * Otherwise Repair returns the repair-complete text, and Installation, Reinstallation and
 * Uninstallation return an empty string. An unmapped type, a null payload or an exception also
 * gives an empty string, and the exception is logged.
 */
using System;
using System.Collections.Generic;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator.Creators.SucceedOperationDescriptionCreator
{
    public class SucceedOperationDescriptionCreator : ISucceedOperationDescriptionCreator
    {
        /// <summary>
        /// These are properties, not fields, so the static dictionary initializer below can read
        /// them whatever the declaration order.
        /// </summary>
        private static Func<OperationFinishPayLoad, string> DefaultDescriptionCreator => payLoad => payLoad.RebootRequired
            ? Lang.OperationCompleteView_ReboootRequired
            : string.Empty;

        private static Func<OperationFinishPayLoad, string> RepairDescriptionCreator => payLoad => payLoad.RebootRequired
            ? Lang.OperationCompleteView_ReboootRequired
            : Lang.OperationCompleteView_RepairComplete_Description;

        /// <summary>
        /// Built once, at type initialization. Each entry holds the lambda returned by the property
        /// at that moment.
        /// </summary>
        private static readonly IDictionary<DeviceOperationType, Func<OperationFinishPayLoad, string>> DescriptionDefinitions = 
            new Dictionary<DeviceOperationType, Func<OperationFinishPayLoad, string>>
        {
            [DeviceOperationType.Installation] = DefaultDescriptionCreator,
            [DeviceOperationType.Reinstallation] = DefaultDescriptionCreator,
            [DeviceOperationType.Uninstallation] = DefaultDescriptionCreator,

            [DeviceOperationType.Repair] = RepairDescriptionCreator
        };

        public string Create(OperationFinishPayLoad operationFinishPayLoad)
        {
            try
            {
                if (operationFinishPayLoad == null)
                {
                    throw new ArgumentNullException(nameof(operationFinishPayLoad));
                }

                // A type missing from the dictionary skips to the empty-string return without
                // logging anything.
                if (DescriptionDefinitions.ContainsKey(operationFinishPayLoad.DeviceOperationType))
                {
                    return DescriptionDefinitions[operationFinishPayLoad.DeviceOperationType].Invoke(operationFinishPayLoad);
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while getting description on succeed operation.");
            }

            // An empty string covers three cases: success with nothing to report, an unmapped
            // type, and a logged failure.
            return string.Empty;
        }
    }
}
