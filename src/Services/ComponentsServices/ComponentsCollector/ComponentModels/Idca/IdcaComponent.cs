/*
 * The data-collection agent extra hands each question to a helper injected through the constructor
 * and passes it the package path held in InstallerPath. Unlike the EG extra, its checks and its
 * install are plain synchronous calls, so nothing here blocks on a task. The version is read from
 * the package on first use.
 */
using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstallPossibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaVisibilityChecker;
using System;


namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca
{
    /// <summary>
    /// Optional data-collection agent extra, in a group of its own; it is installed only after the
    /// consent was recorded.
    /// </summary>
    public sealed class IdcaComponent : IIdcaComponent
    {
        private readonly IIdcaInstallPossibilityManager _idcaInstallPossibilityManager;
        private readonly IIdcaVisibilityManager _idcaVisibilityManager;
        private readonly IIdcaInstaller _idcaInstaller;
        private readonly IAppInstallerVersionCollector _appInstallerVersionCollector;

        /// <summary>
        /// Cache for Version. A null from the collector is not kept, so an unreadable version is
        /// asked for again on every access.
        /// </summary>
        private System.Version _version;

        /// <summary>
        /// Starts selected, so the extra stays in the list unless the user clears it.
        /// </summary>
        public bool IsSelected { get; set; } = true;

        public IdcaComponent(
            IIdcaInstallPossibilityManager idcaInstallPossibilityManager,
            IIdcaVisibilityManager idcaVisibilityManager,
            IIdcaInstaller idcaInstaller,
            IAppInstallerVersionCollector appInstallerVersionCollector
        )
        {
            _idcaInstallPossibilityManager = idcaInstallPossibilityManager;
            _idcaVisibilityManager = idcaVisibilityManager;
            _idcaInstaller = idcaInstaller;
            _appInstallerVersionCollector = appInstallerVersionCollector;
        }

        /// <summary>
        /// The component creator assigns this right after construction, and every check and the
        /// install read it.
        /// </summary>
        public string InstallerPath { get; set; }
        public string GroupName => Lang.InventedName_IntelComputingImprovementProgram;
        public string Name => Lang.InventedName_IntelComputingImprovementProgram;
        public Version Version => _version ?? (_version = _appInstallerVersionCollector.Collect(InstallerPath));
        public string Link => Lang.Link_ComputingImprovementProgram;
        public bool IsCheckboxBlocked { get; set; }
        public IOperationResult ComponentResult { get; set; }
        /// <summary>
        /// Lists no prerequisite extras, unlike EG, which names the control app.
        /// </summary>
        public Type[] OtherComponentsNeeded => Array.Empty<Type>();

        public bool IsInstallationPossible()
        {
            // Includes the recorded consent, so before the consent stage this is false.
            return _idcaInstallPossibilityManager.IsPossible(InstallerPath);
        }

        public bool ExecuteInstallation()
        {
            // Returns the installer's own result. No possibility check is made here, so the caller
            // is the one who consults IsInstallationPossible first.
            return _idcaInstaller.Install(InstallerPath);
        }

        public bool CanDisplayOnUi()
        {
            // Visibility comes from its own manager, not from IsInstallationPossible, so being
            // listed and being installable are separate answers.
            return _idcaVisibilityManager.IsIdcaComponentVisible(InstallerPath);
        }
    }
}
