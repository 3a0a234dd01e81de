using System;
using System.Reflection;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ApplicationServices.AppStartupPreparer.Helpers
{
    /// <summary>
    /// Reads the version of the running installer assembly once.
    /// </summary>
    public class InstallerVersionDefiner : IInstallerVersionDefiner
    {
        private readonly Lazy<Version> _installerVersion = new Lazy<Version>(ReadInstallerVersion);

        public Version InstallerVersion => _installerVersion.Value;

        private static Version ReadInstallerVersion()
        {
            try
            {
                // This class lives in the installer's own assembly, so its version is the installer's.
                return typeof(InstallerVersionDefiner).Assembly.GetName().Version;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while reading the installer version.");
            }

            return null;
        }
    }
}
