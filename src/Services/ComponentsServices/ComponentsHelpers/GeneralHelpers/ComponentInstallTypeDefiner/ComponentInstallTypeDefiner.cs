using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstalledVersionCollector;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.ComponentInstallTypeDefiner
{
    /// <summary>
    /// Compares the package's version with the version installed on this machine.
    /// </summary>
    public class ComponentInstallTypeDefiner : IComponentInstallTypeDefiner
    {
        private readonly IAppInstallerVersionCollector _appInstallerVersionCollector;
        private readonly IAppInstalledVersionCollector _appInstalledVersionCollector;

        public ComponentInstallTypeDefiner(
            IAppInstallerVersionCollector appInstallerVersionCollector,
            IAppInstalledVersionCollector appInstalledVersionCollector)
        {
            _appInstallerVersionCollector = appInstallerVersionCollector;
            _appInstalledVersionCollector = appInstalledVersionCollector;
        }

        /// <summary>
        /// True when there is a package and nothing of it is installed yet.
        /// </summary>
        public bool IsFreshInstall(string installerPath)
        {
            return installerPath != null && _appInstalledVersionCollector.Collect(installerPath) == null;
        }

        /// <summary>
        /// True when an older version than the package's is installed.
        /// </summary>
        public bool IsUpdate(string installerPath)
        {
            if (installerPath == null)
            {
                return false;
            }

            var installedVersion = _appInstalledVersionCollector.Collect(installerPath);
            var packageVersion = _appInstallerVersionCollector.Collect(installerPath);

            return installedVersion != null && packageVersion != null && installedVersion < packageVersion;
        }
    }
}
