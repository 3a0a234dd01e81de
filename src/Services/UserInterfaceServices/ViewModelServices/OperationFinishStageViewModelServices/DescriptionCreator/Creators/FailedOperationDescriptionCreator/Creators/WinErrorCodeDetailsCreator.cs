/*
 * Builds a failure description for Windows API error codes that have their own localized
 * explanation. The text is that explanation, a line with the code in eight-digit hex, and a line
 * with the installer exit code from WinExitCodes.Failure. A code not found in the table is logged
 * as a warning. Such a code, like any exception, hands the work to IGeneralCreator for the given
 * operation type. The description therefore never lacks a message, although only table entries
 * show the Windows code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Services.ApplicationServices.AppExitCodeSelector;
using static System.String;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator.Creators.FailedOperationDescriptionCreator.Creators
{
    public class WinErrorCodeDetailsCreator : IWinErrorCodeDetailsCreator
    {
        /// <summary>
        /// Keys are signed ints. The last entry casts a value above int.MaxValue with unchecked, so
        /// it is stored as a negative int. Incoming codes must use the same signed form to match.
        /// </summary>
        private static readonly IDictionary<int, string> WindowsErrorDetailsDefinitions =
            new Dictionary<int, string>
            {
                [103] = Lang.InstallationFailed_WinApi103ErrorDescription,
                [247] = Lang.InstallationFailed_WinApi247ErrorDescription,
                [1072] = Lang.InstallationFailed_WinApi1072ErrorDescription,
                [unchecked((int)0xE0000217)] = Lang.InstallationFailed_WinApi217ErrorDescription
            };

        private readonly IAppExitCodeSelector _appExitCodeSelector;
        private readonly IGeneralCreator _generalCreator;

        public WinErrorCodeDetailsCreator(IGeneralCreator generalCreator, IAppExitCodeSelector appExitCodeSelector)
        {
            _generalCreator = generalCreator ?? throw new ArgumentNullException(nameof(generalCreator));
            _appExitCodeSelector = appExitCodeSelector ?? throw new ArgumentNullException(nameof(appExitCodeSelector));
        }

        public string Create(DeviceOperationType deviceOperationType, int winApiErrorCode)
        {
            try
            {
                var description = GetErrorDetails(winApiErrorCode);
                // An empty string from GetErrorDetails means the code is unknown, which skips to
                // the general fallback.
                if (!IsNullOrEmpty(description))
                {
                    var winErrorCodeInHex = ConvertIntErrorToHex(winApiErrorCode);
                    return GetDescriptionWithInstallerAndWindowsErrorCode(description, winErrorCodeInHex);
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while getting description of the error model with windows code");
            }

            // Reached both for unknown codes and after an exception. The operation type is needed
            // only for this fallback.
            return _generalCreator.Create(deviceOperationType);
        }

        private static string ConvertIntErrorToHex(int value)
        {
            // Reinterprets the value as uint so that negative codes print as their 32-bit pattern.
            // For example, 247 gives "0x000000F7" and -1 gives "0xFFFFFFFF".
            return Format(CultureInfo.InvariantCulture, "0x{0:X8}", unchecked((uint)value));
        }

        private static string GetErrorDetails(int winApiErrorCode)
        {
            if (WindowsErrorDetailsDefinitions.ContainsKey(winApiErrorCode))
            {
                return WindowsErrorDetailsDefinitions[winApiErrorCode];
            }

            // The warning records the decimal value. An empty return is the "not supported" signal
            // checked in Create.
            Logger.Warning($"The specified {nameof(winApiErrorCode)} = {winApiErrorCode} is not supported.");
            return string.Empty;
        }

        /// <summary>
        /// Layout is the message, then "\n", the system prefix, a space and the hex code, then
        /// "\n", the installer prefix, a space, the exit code and ".".
        /// </summary>
        private string GetDescriptionWithInstallerAndWindowsErrorCode(string mainMsg, string winErrorCodeInHex)
        {
            return mainMsg + "\n" +
                   Lang.ExceptionView_SystemErrorCodePrefix + " " + winErrorCodeInHex +
                   $"\n{Lang.ExceptionView_InstallerExitCodePrefix} {_appExitCodeSelector.GetExitCode(WinExitCodes.Failure)}.";
        }
    }
}
