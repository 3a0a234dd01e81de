using System;
using System.Diagnostics;
using Installer.Core.Models.Enums;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Extensions
{
    /// <summary>
    /// Helpers for processes started by the installer.
    /// </summary>
    public static class ProcessExtensions
    {
        /// <summary>
        /// True when the process has exited with a success code (0, or the Windows "success, reboot required/initiated" codes).
        /// </summary>
        public static bool EndedUpSuccessfully(this Process process)
        {
            try
            {
                if (process == null || !process.HasExited)
                {
                    return false;
                }

                return (WinExitCodes)process.ExitCode is WinExitCodes.Success or WinExitCodes.RebootRequired
                    or WinExitCodes.ERROR_SUCCESS_REBOOT_INITIATED;
            }
            catch (Exception e)
            {
                // The process was never started or its handle is gone.
                Logger.Exception(e, "Something went wrong while reading the exit code of a process.");
                return false;
            }
        }
    }
}
