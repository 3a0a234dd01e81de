/*
 * Installs Windows Installer packages without user interface by launching msiexec with the package
 * path, and claims the files whose extension matches the MSI extension constant. The selecting
 * installer calls DoesInstallerSupportFile first and calls Install or InstallWithParams only on a
 * match. Each install call builds the msiexec command line, starts it through the process wrapper,
 * logs the arguments, waits for exit and returns EndedUpSuccessfully. Any failure returns false.
 */
using System;
using System.Diagnostics;
using System.IO;
using Installer.Core.Extensions;
using Installer.Core.Services.GeneralHelpers.SystemHelpers;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstaller.Installers
{
    public class MsiPackageSilentInstaller : IInstaller
    {
        private readonly IProcessWrappers _processWrappers;

        public MsiPackageSilentInstaller(IProcessWrappers processWrappers)
        {
            _processWrappers = processWrappers;
        }

        /// <summary>
        /// Only the final extension counts. For example, for "pkg.msi.bak" Path.GetExtension
        /// returns ".bak".
        /// </summary>
        public bool DoesInstallerSupportFile(string installerPath)
        {
            // The extension is compared whatever its letter case.
            return string.Equals(Path.GetExtension(installerPath), Core.Constants.MsiExtension, StringComparison.OrdinalIgnoreCase);
        }

        public bool Install(string filePath)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    throw new InvalidOperationException("The specified installer path is NULL or empty.");
                }

                // /i installs the package, /qn suppresses all UI, and /norestart keeps msiexec
                // from restarting the machine. The path is quoted so that spaces in it stay within
                // one argument.
                var installStartProcessInfo = new ProcessStartInfo
                {
                    Arguments = $"/i \"{filePath}\" /qn /norestart",
                    FileName = "msiexec",
                    Verb = "runas"
                };

                using var installProcess = _processWrappers.StartProcess(installStartProcessInfo);
                // Unlike the general installer, a failed launch returns false here without
                // throwing, so nothing is logged for it.
                if (installProcess == null)
                {
                    return false;
                }

                // Written only after the process has started, so the log shows this line only for
                // launches that happened.
                Logger.Message($"Installing msi package with arguments: {installStartProcessInfo.Arguments}.");
                installProcess.WaitForExit();
                return installProcess.EndedUpSuccessfully();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex,
                    "Something went wrong while executing installation of the MSI package.");
            }

            return false;
        }

        public bool InstallWithParams(string filePath, params string[] additionalParams)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    throw new InvalidOperationException("The specified installer path is NULL or empty.");
                }

                // Extra parameters follow the fixed switches, separated by spaces. For example,
                // ["A=1", "B=2"] gives /i "C:\p.msi" /qn /norestart A=1 B=2. With no parameters a
                // trailing space remains, and a null array makes string.Join throw, which returns
                // false via the catch.
                var installStartProcessInfo = new ProcessStartInfo
                {
                    Arguments = $"/i \"{filePath}\" /qn /norestart {string.Join(" ", additionalParams)}",
                    FileName = "msiexec",
                    Verb = "runas"
                };

                using var installProcess = _processWrappers.StartProcess(installStartProcessInfo);
                if (installProcess == null)
                {
                    return false;
                }

                Logger.Message($"Installing msi package with arguments: {installStartProcessInfo.Arguments}.");
                installProcess.WaitForExit();
                return installProcess.EndedUpSuccessfully();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex,
                    "Something went wrong while executing installation with parameters of the MSI package .");
            }

            return false;
        }
    }
}
