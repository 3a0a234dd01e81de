using System;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces
{
    /// <summary>
    /// A component with a package version and, when installed, the version on this machine.
    /// </summary>
    public interface IVersionable
    {
        /// <summary>
        /// Version of the package; null when it cannot be read.
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// Version installed on this machine; null when the component is not installed.
        /// </summary>
        Version ExistingVersion { get; }
    }
}
