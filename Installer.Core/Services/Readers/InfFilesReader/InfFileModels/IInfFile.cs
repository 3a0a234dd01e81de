using System;
using System.Collections.Generic;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileModels
{
    /// <summary>
    /// A parsed driver INF: either one shipped in the installer package or one in the driver store.
    /// </summary>
    public interface IInfFile
    {
        /// <summary>
        /// Full path of the INF file.
        /// </summary>
        string FullPath { get; }

        /// <summary>
        /// Name the INF in use is published under: oemNN.inf for a driver-store package, its own name (e.g. display.inf)
        /// for a system driver; null for a package INF.
        /// </summary>
        string PublishedName { get; }

        /// <summary>
        /// Setup class name from the Version section.
        /// </summary>
        string ClassName { get; }

        string Provider { get; }

        /// <summary>
        /// Version from DriverVer.
        /// </summary>
        Version DriverVersion { get; }

        /// <summary>
        /// Catalog file named by CatalogFile (full path); null if none.
        /// </summary>
        string CatalogFilePath { get; }

        /// <summary>
        /// Hardware IDs the INF's models cover, upper case.
        /// </summary>
        IReadOnlyCollection<string> HardwareIds { get; }
    }
}
