/*
 * Writes string values under HKLM RunOnce whose data is a command line: the quoted program path,
 * then any parameters. The auto-install entry always uses one fixed value name and this process's
 * own path, with a mode switch built from the operation type and stage. App entries are named
 * after the app's file name. Both public methods log failures and return false, and only a
 * completed write returns true.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models.Enums;
using Installer.Core.Utilities.Logging;
using Microsoft.Win32;

namespace Installer.Services.UserInterfaceServices.Helpers
{
    /// <summary>
    /// Writes entries into the machine's RunOnce key, so Windows starts them once at the next
    /// administrator sign-in. Needs elevation.
    /// </summary>
    public class SystemStartupConfigurator : ISystemStartupConfigurator
    {
        /// <summary>
        /// Command-line switch the argument parser reads the auto-install mode from; its value is
        /// "Type=Stage".
        /// </summary>
        private const string AutoInstallModeSwitch = "--autoInstallMode ";

        /// <summary>
        /// Used under Registry.LocalMachine, so writing needs administrator rights.
        /// </summary>
        private const string RunOnceKeyPath = @"Software\Microsoft\Windows\CurrentVersion\RunOnce";

        /// <summary>
        /// One value name for every stage, so a later stage replaces an earlier entry.
        /// </summary>
        private const string AutoInstallValueName = "GraphicsDriverInstallerAutoInstall";

        public Task<bool> ConfigureRunOnceTaskForAutoInstallAsync(DeviceOperationType deviceOperationType, string autoInstallStage, params string[] additionalParams)
        {
            return Task.Run(() =>
            {
                try
                {
                    // The switch, then the installation type, the separator and the stage, with no
                    // spaces between them, e.g. for Uninstall: the switch, the Uninstall value,
                    // the separator, then the stage.
                    var autoInstallMode = $"{AutoInstallModeSwitch}{GetInstallationType(deviceOperationType)}{Constants.AutoInstallMode_SplitSeparator}{autoInstallStage}";

                    // The mode argument comes first and any extra parameters follow it in the
                    // order given.
                    return WriteRunOnceEntry(AutoInstallValueName, Environment.ProcessPath, new[] { autoInstallMode }.Concat(additionalParams).ToArray());
                }
                catch (Exception e)
                {
                    Logger.Exception(e, "Something went wrong while configuring the run-once entry for the automatic installation.");
                }

                return false;
            });
        }

        public bool ConfigureRunOnceForApp(string appPath, params string[] additionalParams)
        {
            try
            {
                // The value name is the file name without extension, so "C:\Tools\setup.exe" gives
                // "setup", and two apps with the same file name overwrite each other's entry.
                return WriteRunOnceEntry(Path.GetFileNameWithoutExtension(appPath), appPath, additionalParams);
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while configuring the run-once entry for \"{appPath}\".");
            }

            return false;
        }

        private static bool WriteRunOnceEntry(string valueName, string appPath, string[] parameters)
        {
            // Only the path is quoted so that spaces in it survive; parameters are joined with
            // single spaces as given, e.g. "C:\a b\x.exe" -p gives "\"C:\a b\x.exe\" -p".
            var command = string.Join(" ", new[] { $"\"{appPath}\"" }.Concat(parameters));

            // CreateSubKey opens the key, or creates it, for writing; a lack of rights throws, and
            // the callers turn that into false.
            using (var runOnceKey = Registry.LocalMachine.CreateSubKey(RunOnceKeyPath, true))
            {
                runOnceKey.SetValue(valueName, command, RegistryValueKind.String);
            }

            Logger.Message($"Run-once entry written. Name = \"{valueName}\", command = {command}.");
            return true;
        }

        /// <summary>
        /// Every operation type other than the listed ones maps to Update.
        /// </summary>
        private static string GetInstallationType(DeviceOperationType deviceOperationType)
        {
            // Aliased names (Installation, Uninstallation, Reinstallation) share these values.
            return deviceOperationType switch
            {
                DeviceOperationType.Uninstall => Constants.AutoInstallMode_InstallationType_Uninstall,
                DeviceOperationType.Repair or DeviceOperationType.CleanInstall => Constants.AutoInstallMode_InstallationType_StartOver,
                _ => Constants.AutoInstallMode_InstallationType_Update
            };
        }
    }
}
