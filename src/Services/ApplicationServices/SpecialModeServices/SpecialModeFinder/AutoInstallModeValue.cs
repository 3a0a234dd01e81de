using System;
using System.Linq;
using Installer.Core.Models.Enums;

namespace Installer.Services.ApplicationServices.SpecialModeServices.SpecialModeFinder
{
    /// <summary>
    /// The value of the autoInstallMode switch, "&lt;Type&gt;=&lt;Stage&gt;", as the system startup configurator
    /// writes it into the RunOnce command line (types and stages from Constants.AutoInstallMode_*).
    /// </summary>
    public class AutoInstallModeValue
    {
        private AutoInstallModeValue(DeviceOperationType operationType, string stage)
        {
            OperationType = operationType;
            Stage = stage;
        }

        /// <summary>
        /// The operation the type names: Update → Installation, StartOver → CleanInstall, Uninstallation → Uninstall.
        /// </summary>
        public DeviceOperationType OperationType { get; }

        /// <summary>
        /// One of the Constants.AutoInstallMode_InstallationStage_* values, in their spelling.
        /// </summary>
        public string Stage { get; }

        /// <summary>
        /// Null when the value is absent or names an unknown type or stage (both read case-insensitively).
        /// </summary>
        public static AutoInstallModeValue Parse(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            string[] parts = value.Split(Constants.AutoInstallMode_SplitSeparator);
            if (parts.Length != 2)
            {
                return null;
            }

            DeviceOperationType? operationType = GetOperationType(parts[0].Trim());
            string stage = new[]
                {
                    Constants.AutoInstallMode_InstallationStage_StartInstallation,
                    Constants.AutoInstallMode_InstallationStage_Completed,
                    Constants.AutoInstallMode_InstallationStage_Failed
                }
                .FirstOrDefault(s => s.Equals(parts[1].Trim(), StringComparison.OrdinalIgnoreCase));

            return operationType.HasValue && stage != null ? new AutoInstallModeValue(operationType.Value, stage) : null;
        }

        private static DeviceOperationType? GetOperationType(string type)
        {
            if (type.Equals(Constants.AutoInstallMode_InstallationType_Update, StringComparison.OrdinalIgnoreCase))
            {
                return DeviceOperationType.Installation;
            }

            if (type.Equals(Constants.AutoInstallMode_InstallationType_StartOver, StringComparison.OrdinalIgnoreCase))
            {
                return DeviceOperationType.CleanInstall;
            }

            if (type.Equals(Constants.AutoInstallMode_InstallationType_Uninstall, StringComparison.OrdinalIgnoreCase))
            {
                return DeviceOperationType.Uninstall;
            }

            return null;
        }
    }
}
