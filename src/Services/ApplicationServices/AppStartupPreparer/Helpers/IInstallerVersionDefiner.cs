using System;

namespace Installer.Services.ApplicationServices.AppStartupPreparer.Helpers
{
    public interface IInstallerVersionDefiner
    {
        /// <summary>
        /// Version of this installer; null when it cannot be read.
        /// </summary>
        Version InstallerVersion { get; }
    }
}
