namespace Installer.Core.WindowsApi.MsiApi
{
    /// <summary>
    /// Reads Windows Installer packages and the products they installed.
    /// </summary>
    public interface IMsiApi
    {
        /// <summary>
        /// UpgradeCode property of the package ("{GUID}"); null if unreadable.
        /// </summary>
        string GetUpgradeCode(string msiPath);

        /// <summary>
        /// ProductVersion property of the package; null if unreadable.
        /// </summary>
        string GetVersionInfo(string msiPath);

        /// <summary>
        /// Highest version string among the installed products sharing the upgrade code; null if none is installed.
        /// </summary>
        string GetInstalledVersion(string upgradeCode);
    }
}
