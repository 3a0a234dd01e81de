using System;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces
{
    /// <summary>
    /// A component with a package version.
    /// </summary>
    public interface IVersionable
    {
        /// <summary>
        /// Version of the package; null when it cannot be read.
        /// </summary>
        Version Version { get; }
    }
}
