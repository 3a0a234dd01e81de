/*
 * Finds the installed version of the product that an installer file would install. It returns null
 * whenever the product cannot be identified or found, or its version string does not parse.
 * Collect picks the lookup by file extension and sends both paths through one Version.TryParse.
 * Any exception is logged and also yields null.
 */
using System;
using System.Diagnostics;
using System.IO;
using Installer.Core.Utilities.Logging;
using Installer.Core.WindowsApi.MsiApi;
using Microsoft.Win32;

namespace Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstalledVersionCollector
{
    /// <summary>
    /// An .msi is identified by its UpgradeCode and the installed related products are asked for their version.
    /// An .exe is identified by the ProductName of its version resource, looked up as DisplayName among the
    /// uninstall entries (64- and 32-bit registry views), whose DisplayVersion is returned.
    /// </summary>
    public class AppInstalledVersionCollector : IAppInstalledVersionCollector
    {
        /// <summary>
        /// Relative to HKLM, and opened under both registry views so that 32-bit products
        /// registered under WOW6432Node are found too.
        /// </summary>
        private const string UninstallKeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        private readonly IMsiApi _msiApi;

        public AppInstalledVersionCollector(IMsiApi msiApi)
        {
            _msiApi = msiApi;
        }

        public Version Collect(string installerPath)
        {
            try
            {
                if (string.IsNullOrEmpty(installerPath))
                {
                    return null;
                }

                string installedVersion;

                if (string.Equals(Path.GetExtension(installerPath), Constants.MsiExtension, StringComparison.OrdinalIgnoreCase))
                {
                    var upgradeCode = _msiApi.GetUpgradeCode(installerPath);
                    // Without an UpgradeCode the package cannot be related to installed products,
                    // so the version stays null instead of querying with null.
                    installedVersion = upgradeCode == null ? null : _msiApi.GetInstalledVersion(upgradeCode);
                }
                else
                {
                    // GetVersionInfo throws for a missing file, and the catch below turns that
                    // into null.
                    installedVersion = GetUninstallEntryVersion(FileVersionInfo.GetVersionInfo(installerPath).ProductName);
                }

                // For example, "1.2.3" parses to 1.2.3, while null or "1.2 beta" makes TryParse
                // fail and gives null.
                return Version.TryParse(installedVersion, out var version) ? version : null;
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while reading the installed version of \"{installerPath}\".");
            }

            return null;
        }

        private static string GetUninstallEntryVersion(string productName)
        {
            if (string.IsNullOrEmpty(productName))
            {
                return null;
            }

            // The 64-bit view is searched first, so when both views list the product, its 64-bit
            // DisplayVersion is returned.
            foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
            {
                using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                using (var uninstallKey = baseKey.OpenSubKey(UninstallKeyPath))
                {
                    if (uninstallKey == null)
                    {
                        continue;
                    }

                    foreach (var entryName in uninstallKey.GetSubKeyNames())
                    {
                        using (var entry = uninstallKey.OpenSubKey(entryName))
                        {
                            // entry is null when a subkey cannot be opened. The first DisplayName
                            // that matches, ignoring case, ends the whole search.
                            if (string.Equals(entry?.GetValue("DisplayName") as string, productName, StringComparison.OrdinalIgnoreCase))
                            {
                                return entry.GetValue("DisplayVersion") as string;
                            }
                        }
                    }
                }
            }

            return null;
        }
    }
}
