/*
 * Runs an installer file directly as a process, with or without a command line built from extra
 * parameters, and reports whether it finished successfully. Each call validates the path, starts
 * the process through the injected process wrapper, blocks until it exits and returns what
 * EndedUpSuccessfully reports. A missing path, a process that could not be started, or any other
 * exception is logged and becomes false.
 */
using System;
using System.Diagnostics;
using Installer.Core.Extensions;
using Installer.Core.Services.GeneralHelpers.SystemHelpers;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstaller.Installers
{
    public class GeneralInstaller : IGeneralInstaller
    {
        private readonly IProcessWrappers _processWrappers;

        public GeneralInstaller(IProcessWrappers processWrappers)
        {
            _processWrappers = processWrappers;
        }

        public bool Install(string filePath)
        {
            try
            {
                // An empty path is rejected before anything is started. The throw lands in the
                // catch below and yields false.
                if (string.IsNullOrEmpty(filePath))
                {
                    throw new InvalidOperationException("The specified installer path is NULL or empty.");
                }

                var moduleInstallationStartInfo = new ProcessStartInfo
                {
                    FileName = filePath,
                    Verb = "runas"
                };

                // The process object is disposed when the block ends, after its exit state has
                // been read.
                using (var moduleInstallationProcess = _processWrappers.StartProcess(moduleInstallationStartInfo))
                {
                    // A null from StartProcess counts as a failed launch and is raised as an
                    // exception so that it gets logged.
                    if (moduleInstallationProcess == null)
                    {
                        throw new InvalidOperationException(
                            "Cannot start extras component installation process without parameters.");
                    }

                    // WaitForExit with no argument has no time limit, so this method returns only
                    // after the installer process ends.
                    moduleInstallationProcess.WaitForExit();
                    return moduleInstallationProcess.EndedUpSuccessfully();
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex,
                    "Something went wrong while executing installation of the EXE file.");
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

                // Parameters are joined with single spaces and passed without added quoting. For
                // example, ["/S", "/D=x"] becomes "/S /D=x", and a value containing spaces arrives
                // as several arguments. A null array makes string.Join throw, which ends in the
                // catch and returns false.
                var moduleInstallationWithParamsStartInfo = new ProcessStartInfo
                {
                    FileName = filePath,
                    Arguments = string.Join(" ", additionalParams),
                    Verb = "runas"
                };

                using (var moduleInstallationWithParamsProcess =
                    _processWrappers.StartProcess(moduleInstallationWithParamsStartInfo))
                {
                    if (moduleInstallationWithParamsProcess == null)
                    {
                        throw new InvalidOperationException(
                            $"Cannot start extras component installation process with parameters \"{moduleInstallationWithParamsStartInfo.Arguments}\".");
                    }

                    moduleInstallationWithParamsProcess.WaitForExit();
                    return moduleInstallationWithParamsProcess.EndedUpSuccessfully();
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex,
                    "Something went wrong while executing installation with parameters of the EXE file.");
            }

            return false;
        }
    }
}
