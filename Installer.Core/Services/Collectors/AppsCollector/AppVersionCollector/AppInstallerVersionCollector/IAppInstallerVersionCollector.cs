using System;

namespace Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector
{
    /// <summary>
    /// Version of the product an installer file carries.
    /// </summary>
    public interface IAppInstallerVersionCollector
    {
        /// <summary>
        /// ProductVersion of an .msi, file version of anything else; null when unknown.
        /// </summary>
        Version Collect(string installerPath);
    }
}
