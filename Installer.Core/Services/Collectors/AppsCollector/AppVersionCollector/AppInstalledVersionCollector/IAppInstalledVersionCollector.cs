using System;

namespace Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstalledVersionCollector
{
    /// <summary>
    /// Version of the product, installed on this machine, that an installer file installs.
    /// </summary>
    public interface IAppInstalledVersionCollector
    {
        /// <summary>
        /// Installed version; null when the product is not installed or cannot be identified.
        /// </summary>
        Version Collect(string installerPath);
    }
}
