/*
 * Describes one installable extra whose install check, visibility check, installation and both
 * version lookups all use the InstallerPath set on it after construction. Its GroupName is the
 * same label that IgccNextComponent uses, IgccNextComponent lists IIdsaComponent among the
 * components it needs, and this component needs none itself. Installation runs the file at
 * InstallerPath with a fixed parameter from Constants.
 */
using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstalledVersionCollector;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstaller;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaInstallPossibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaVisibilityChecker;
using System;


namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idsa
{
    public sealed class IdsaComponent : IIdsaComponent
    {

        private readonly IIdsaInstallPossibilityManager _idsaInstallPossibilityChecker;
        private readonly IAppInstallerVersionCollector _appInstallerVersionCollector;
        private readonly IAppInstalledVersionCollector _appInstalledVersionCollector;
        private readonly IFileInstaller _fileInstaller;
        private readonly IIdsaVisibilityManager _idsaVisibilityChecker;

        /// <summary>
        /// These fields cache Version and ExistingVersion. Each is computed from InstallerPath on
        /// its first read and then kept, so changing InstallerPath later does not refresh a value
        /// that is already cached.
        /// </summary>
        private System.Version _version;
        private System.Version _existingVersion;

        /// <summary>
        /// Starts as true, so the component begins selected until something clears the flag.
        /// </summary>
        public bool IsSelected { get; set; } = true;

        public IdsaComponent(
            IIdsaInstallPossibilityManager idsaInstallPossibilityChecker,
            IAppInstallerVersionCollector appInstallerVersionCollector,
            IAppInstalledVersionCollector appInstalledVersionCollector,
            IFileInstaller fileInstaller,
            IIdsaVisibilityManager idsaVisibilityChecker
        )
        {
            _idsaInstallPossibilityChecker = idsaInstallPossibilityChecker;
            _appInstallerVersionCollector = appInstallerVersionCollector;
            _appInstalledVersionCollector = appInstalledVersionCollector;
            _fileInstaller = fileInstaller;
            _idsaVisibilityChecker = idsaVisibilityChecker;
        }

        public string InstallerPath { get; set; }
        public string GroupName => Lang.InventedName_GraphicsCommandCenterNextLabel;
        public string Name => Lang.InventedName_DriverSupportAssistantLabel;
        /// <summary>
        /// If the collector returns null, nothing is cached. The next read calls the collector
        /// again with whatever InstallerPath holds at that moment.
        /// </summary>
        public Version Version => _version ?? (_version = _appInstallerVersionCollector.Collect(InstallerPath));
        public Version ExistingVersion => _existingVersion ?? (_existingVersion = _appInstalledVersionCollector.Collect(InstallerPath));
        public string Link => Lang.Link_IntelDriverSupportAssistant;
        public bool IsCheckboxBlocked { get; set; }
        public int? DisplaySequence => 3;
        public bool IsSubComponent { get; set; }
        public IOperationResult ComponentResult { get; set; }
        public Type[] OtherComponentsNeeded => Array.Empty<Type>();

        /// <summary>
        /// These three methods each pass InstallerPath to one helper and return its answer
        /// unchanged. Each therefore sees whatever InstallerPath holds when it is called, including
        /// null if it was never set.
        /// </summary>
        public bool IsInstallationPossible()
        {
            return _idsaInstallPossibilityChecker.IsIdsaInstallationPossible(InstallerPath);
        }

        public bool ExecuteInstallation()
        {
            return _fileInstaller.InstallWithParams(InstallerPath, Constants.IdsaInstallParam);
        }

        public bool CanDisplayOnUi()
        {
            return _idsaVisibilityChecker.IsIdsaComponentVisible(InstallerPath);
        }
    }
}
