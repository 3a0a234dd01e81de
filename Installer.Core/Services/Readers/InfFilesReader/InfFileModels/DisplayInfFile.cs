using System;
using System.Collections.Generic;
using System.Linq;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileModels
{
    /// <summary>
    /// A parsed INF of the Display setup class.
    /// </summary>
    public class DisplayInfFile : InfFile
    {
        // DIRID of the driver store run-from folder.
        private const int DriverStoreDirId = 13;

        private readonly IReadOnlyCollection<int> _destinationDirIds;

        /// <param name="destinationDirIds">DIRIDs named by the [DestinationDirs] section.</param>
        public DisplayInfFile(string fullPath, string publishedName, string className, string provider, Version driverVersion,
            string catalogFilePath, IReadOnlyDictionary<string, string> models,
            IReadOnlyCollection<int> destinationDirIds)
            : base(fullPath, publishedName, className, provider, driverVersion, catalogFilePath, models)
        {
            _destinationDirIds = destinationDirIds;
        }

        /// <summary>
        /// True for an INF of the older (non-DCH) driver model: its [DestinationDirs] never names DIRID 13 (files
        /// run from the driver store), i.e. it copies its files into system folders such as System32 (DIRID 11/12).
        /// </summary>
        public bool IsLegacyInfFile()
        {
            return !_destinationDirIds.Contains(DriverStoreDirId);
        }
    }
}
