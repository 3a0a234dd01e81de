/*
 * Produces the generic failure message for a device operation, followed by the installer exit code
 * derived from WinExitCodes.Failure. Each operation type maps to a localized message. An unmapped
 * type throws InvalidEnumArgumentException, which is logged, and the fatal-failure description is
 * returned instead. WinErrorCodeDetailsCreator and FailedOperationDescriptionCreator use this as
 * their fallback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Services.ApplicationServices.AppExitCodeSelector;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator.Creators.FailedOperationDescriptionCreator.Creators
{
    public class GeneralCreator : IGeneralCreator
    {
        /// <summary>
        /// Installation and Reinstallation share one message. Any DeviceOperationType missing here
        /// ends in the fatal-failure text.
        /// </summary>
        private static readonly IDictionary<DeviceOperationType, string> ErrorModelWithoutWinCodeDescriptionDefinitions =
            new Dictionary<DeviceOperationType, string>
            {
                [DeviceOperationType.Uninstallation] = Lang.UninstallationFailed_Message,
                [DeviceOperationType.Reinstallation] = Lang.InstallationFailed_Message,
                [DeviceOperationType.Installation] = Lang.InstallationFailed_Message,
                [DeviceOperationType.Repair] = Lang.ExceptionView_RepairFailedDescription
            };

        private readonly IAppExitCodeSelector _appExitCodeSelector;

        public GeneralCreator(IAppExitCodeSelector appExitCodeSelector)
        {
            _appExitCodeSelector = appExitCodeSelector ?? throw new ArgumentNullException(nameof(appExitCodeSelector));
        }

        public string Create(DeviceOperationType deviceOperationType)
        {
            try
            {
                if (ErrorModelWithoutWinCodeDescriptionDefinitions.ContainsKey(deviceOperationType))
                {
                    var createdDescription = ErrorModelWithoutWinCodeDescriptionDefinitions[deviceOperationType];
                    return GetDescriptionWithInstallerErrorCode(createdDescription);
                }

                // Thrown only to reach the catch block, so the unknown type gets logged before
                // falling back.
                throw new InvalidEnumArgumentException($"The type of device operation is unimplemented. {nameof(DeviceOperationType)} = {deviceOperationType}");
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while getting error model without exit code");
            }

            // Reached only after an exception has been logged, whether from an unmapped type or
            // from the selector.
            return Lang.ExceptionView_FatalFailureDescription;
        }

        private string GetDescriptionWithInstallerErrorCode(string mainMsg)
        {
            // For example, message "M", prefix "P" and a selector result of 7 give "M\nP 7.".
            return mainMsg + $"\n{Lang.ExceptionView_InstallerExitCodePrefix} {_appExitCodeSelector.GetExitCode(WinExitCodes.Failure)}.";
        }
    }
}
