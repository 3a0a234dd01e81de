/*
 * Describes an installable extra that uses InstallerPath for its possibility check, visibility
 * check and version lookups, but installs from the path its path finder returns, with no extra
 * arguments. Both checks call asynchronous helpers and block the calling thread until they finish.
 * Name and GroupName are the same label, which IdsaComponent also uses as its group, and
 * OtherComponentsNeeded names IIdsaComponent.
 */
using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstalledVersionCollector;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstaller;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextPathFinder;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idsa;
using System;


namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext
{
    public sealed class IgccNextComponent : IIgccNextComponent
    {
        private readonly IIgccNextPathFinder _igccNextPathFinder;
        private readonly IIgccNextInstallPossibilityManager _igccNextInstallPossibilityManager;
        private readonly IIgccNextVisibilityManager _igccNextVisibilityManager;
        private readonly IAppInstallerVersionCollector _appInstallerVersionCollector;
        private readonly IAppInstalledVersionCollector _appInstalledVersionCollector;
        private readonly IFileInstaller _fileInstaller;
        /// <summary>
        /// These fields cache the versions, each filled on its first read from InstallerPath. A
        /// null result is not cached, so the collector is asked again on the next read.
        /// </summary>
        private System.Version _version;
        private System.Version _existingVersion;

        public bool IsSelected { get; set; } = true;

        public IgccNextComponent(
            IIgccNextPathFinder igccNextPathFinder,
            IIgccNextInstallPossibilityManager igccNextInstallPossibilityManager,
            IIgccNextVisibilityManager igccNextVisibilityManager,
            IAppInstallerVersionCollector appInstallerVersionCollector,
            IAppInstalledVersionCollector appInstalledVersionCollector,
            IFileInstaller fileInstaller
        )
        {
            _igccNextPathFinder = igccNextPathFinder;
            _igccNextInstallPossibilityManager = igccNextInstallPossibilityManager;
            _igccNextVisibilityManager = igccNextVisibilityManager;
            _appInstallerVersionCollector = appInstallerVersionCollector;
            _appInstalledVersionCollector = appInstalledVersionCollector;
            _fileInstaller = fileInstaller;
        }

        public string InstallerPath { get; set; }

        public string GroupName => Lang.InventedName_GraphicsCommandCenterNextLabel;
        public string Name => Lang.InventedName_GraphicsCommandCenterNextLabel;
        public Version Version => _version ?? (_version = _appInstallerVersionCollector.Collect(InstallerPath));
        public Version ExistingVersion => _existingVersion ?? (_existingVersion = _appInstalledVersionCollector.Collect(InstallerPath));
        public string Link => Lang.Link_IntelDriverSupportAssistant;
        public bool IsCheckboxBlocked { get; set; }
        public int? DisplaySequence => 3;
        public bool IsSubComponent { get; set; }
        public IOperationResult ComponentResult { get; set; }
        /// <summary>
        /// A new one-element array naming the IIdsaComponent interface type is built on each read,
        /// so a caller that changes its copy does not affect later reads.
        /// </summary>
        public Type[] OtherComponentsNeeded => new Type[] { typeof(IIdsaComponent) };
        public bool IsInstallationPossible()
        {
            // GetAwaiter().GetResult() blocks the calling thread until the helper's task
            // completes. It rethrows any exception as is, not wrapped in an AggregateException.
            return _igccNextInstallPossibilityManager.IsPossibleAsync(InstallerPath).GetAwaiter().GetResult();
        }

        public bool ExecuteInstallation()
        {
            // The file to run comes from the path finder, not from InstallerPath, and it gets an
            // empty argument list.
            return _fileInstaller.InstallWithParams(_igccNextPathFinder.GetPath(), Array.Empty<string>());
        }

        public bool CanDisplayOnUi()
        {
            return _igccNextVisibilityManager.CanBeVisibleAsync(InstallerPath).GetAwaiter().GetResult();
        }
    }
}
