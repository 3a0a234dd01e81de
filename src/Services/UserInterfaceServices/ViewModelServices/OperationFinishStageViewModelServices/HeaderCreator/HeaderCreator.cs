/*
 * Picks the localized finish screen header from the operation type and from whether the blank
 * graphics driver operation succeeded. Two static tables map each DeviceOperationType to a success
 * header or a failure header. A type missing from the chosen table raises
 * InvalidEnumArgumentException. That exception, like a null payload, is caught, logged and
 * replaced by the fatal-failure header.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.HeaderCreator
{
    public class HeaderCreator : IHeaderCreator
    {
        private readonly IDriverOperationSucceedDefiner _driverOperationSucceedDefiner;

        /// <summary>
        /// Install, OnlineInstall and Reinstallation share the generic installation-failed header,
        /// while Uninstall and Repair have their own. The strings are read once, when the class is
        /// initialized, and kept from then on.
        /// </summary>
        private static readonly IDictionary<DeviceOperationType, string> FailedOperationHeaderDefinitions = new Dictionary<DeviceOperationType, string>
        {
            { DeviceOperationType.Uninstall, Lang.ExceptionView_UninstallationFailedHeader },
            { DeviceOperationType.Install, Lang.ExceptionView_InstallationFailedHeader},
            { DeviceOperationType.OnlineInstall, Lang.ExceptionView_InstallationFailedHeader },
            { DeviceOperationType.Repair, Lang.ExceptionView_RepairFailedHeader },
            { DeviceOperationType.Reinstallation, Lang.ExceptionView_InstallationFailedHeader },
        };

        /// <summary>
        /// Covers the same five operation types as the failure table. Install, OnlineInstall and
        /// Reinstallation share the install-complete header.
        /// </summary>
        private static readonly IDictionary<DeviceOperationType, string> SucceedOperationHeaderDefinitions = new Dictionary<DeviceOperationType, string>
        {
            { DeviceOperationType.Uninstall, Lang.OperationCompleteView_UninstallComplete_Header },
            { DeviceOperationType.Repair, Lang.OperationCompleteView_RepairComplete_Header },
            { DeviceOperationType.Install, Lang.OperationCompleteView_InstallComplete_Header},
            { DeviceOperationType.OnlineInstall, Lang.OperationCompleteView_InstallComplete_Header},
            { DeviceOperationType.Reinstallation, Lang.OperationCompleteView_InstallComplete_Header}
        };

        public HeaderCreator(IDriverOperationSucceedDefiner driverOperationSucceedDefiner)
        {
            _driverOperationSucceedDefiner = driverOperationSucceedDefiner;
        }

        /// <summary>
        /// Example: a Repair payload with a successful blank driver gives
        /// Lang.OperationCompleteView_RepairComplete_Header. The same payload with a failed driver
        /// gives Lang.ExceptionView_RepairFailedHeader.
        /// </summary>
        public string Create(OperationFinishPayLoad operationFinishPayLoad)
        {
            try
            {
                // Checked inside the try, so a null payload is logged as an ArgumentNullException
                // and ends in the fatal-failure header.
                if (operationFinishPayLoad == null)
                {
                    throw new ArgumentNullException(nameof(operationFinishPayLoad));
                }

                return _driverOperationSucceedDefiner.IsOperationSucceed(operationFinishPayLoad)
                    ? GetSuccessHeader(operationFinishPayLoad.DeviceOperationType)
                    : GetFailHeader(operationFinishPayLoad.DeviceOperationType);
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while creating header on the operation finish.");
            }
            // Reached only after a caught exception, because both branches inside the try return.
            return Lang.ExceptionView_FatalfailureHeader;
        }

        /// <summary>
        /// Any operation type not listed in the success table throws, which makes Create fall back
        /// to the fatal-failure header.
        /// </summary>
        private static string GetSuccessHeader(DeviceOperationType deviceOperationType)
        {
            if (SucceedOperationHeaderDefinitions.ContainsKey(deviceOperationType))
            {
                return SucceedOperationHeaderDefinitions[deviceOperationType];
            }

            throw new InvalidEnumArgumentException(
                $"The type of device operation is unimplemented. {nameof(DeviceOperationType)} = {deviceOperationType}");
        }

        /// <summary>
        /// Same lookup against the failure table, with its own exception message for an unlisted
        /// type.
        /// </summary>
        private static string GetFailHeader(DeviceOperationType deviceOperationType)
        {
            if (FailedOperationHeaderDefinitions.ContainsKey(deviceOperationType))
            {
                return FailedOperationHeaderDefinitions[deviceOperationType];
            }

            throw new InvalidEnumArgumentException($"The type of device operation is not implemented. Type = {deviceOperationType}.");
        }
    }
}
