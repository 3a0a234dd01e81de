using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstaller;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgVisibilityChecker;
using System;
using System.Threading.Tasks;


namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming
{
    /// <summary>
    /// Optional EG extra, in a group of its own; it needs the control app and the user's consent
    /// to put every user into the performance-log group.
    /// </summary>
    public sealed class EnduranceGamingComponent : IEnduranceGamingComponent
    {
        private readonly IEgInstallPossibilityManager _egInstallPossibilityManager;
        private readonly IEgVisibilityManager _egVisibilityManager;
        private readonly IEgInstaller _egInstaller;
        private readonly IAppInstallerVersionCollector _appInstallerVersionCollector;

        private System.Version _version;

        public bool IsSelected { get; set; } = true;

        public EnduranceGamingComponent(
            IEgInstallPossibilityManager egInstallPossibilityManager,
            IEgVisibilityManager egVisibilityManager,
            IEgInstaller egInstaller,
            IAppInstallerVersionCollector appInstallerVersionCollector
        )
        {
            _egInstallPossibilityManager = egInstallPossibilityManager;
            _egVisibilityManager = egVisibilityManager;
            _egInstaller = egInstaller;
            _appInstallerVersionCollector = appInstallerVersionCollector;
        }

        public string InstallerPath { get; set; }
        public string GroupName => Lang.InventedName_EnduranceGamingLabel;
        public string Name => Lang.InventedName_EnduranceGamingLabel;
        /// <summary>
        /// Cached lazily; a null version is not cached and is collected again on each read.
        /// </summary>
        public Version Version => _version ?? (_version = _appInstallerVersionCollector.Collect(InstallerPath));
        public string Link => Lang.Link_EnduranceGaming;
        public bool IsCheckboxBlocked { get; set; }
        public IOperationResult ComponentResult { get; set; }
        /// <summary>
        /// Installed after the control app, which its possibility check requires.
        /// </summary>
        public Type[] OtherComponentsNeeded => new Type[] { typeof(IIgccNextComponent) };

        public bool IsInstallationPossible()
        {
            // Blocks on the async check; run on the pool so a checker's continuation never waits for
            // a blocked UI thread.
            return Task.Run(() => _egInstallPossibilityManager.IsPossibleAsync(InstallerPath)).GetAwaiter().GetResult();
        }

        public bool ExecuteInstallation()
        {
            return Task.Run(() => _egInstaller.InstallAsync(InstallerPath)).GetAwaiter().GetResult();
        }

        public bool CanDisplayOnUi()
        {
            return Task.Run(() => _egVisibilityManager.CanBeVisibleAsync(InstallerPath)).GetAwaiter().GetResult();
        }
    }
}
