using System;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces
{
    /// <summary>
    /// A component that the installer runs without user interaction from its package file.
    /// </summary>
    public interface ISilentInstallable : IComponent
    {
        string InstallerPath { get; set; }

        /// <summary>
        /// Interfaces of the components that must be installed before this one.
        /// </summary>
        Type[] OtherComponentsNeeded { get; }

        bool IsInstallationPossible();

        /// <summary>
        /// Installs from InstallerPath; true when the installation succeeded.
        /// </summary>
        bool ExecuteInstallation();
    }
}
