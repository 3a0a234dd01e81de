using System;

namespace Installer.Services.ApplicationServices.AppStartupPreparer.Helpers
{
    /// <summary>
    /// The version of the running installer assembly.
    /// </summary>
    public class InstallerVersionDefiner : IInstallerVersionDefiner
    {
        public Version InstallerVersion { get; } = typeof(InstallerVersionDefiner).Assembly.GetName().Version;
    }
}
