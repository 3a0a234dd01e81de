using System;
using System.Collections.Generic;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileModels
{
    /// <summary>
    /// A parsed driver INF (any setup class but Display, which is <see cref="DisplayInfFile"/>).
    /// </summary>
    public class InfFile : IInfFile
    {
        private readonly IReadOnlyDictionary<string, string> _models;

        /// <param name="models">Hardware ID (case-insensitive keys) -> install section of the model line that names it.</param>
        public InfFile(string fullPath, string publishedName, string className, string provider, Version driverVersion,
            string catalogFilePath, IReadOnlyDictionary<string, string> models)
        {
            FullPath = fullPath;
            PublishedName = publishedName;
            ClassName = className;
            Provider = provider;
            DriverVersion = driverVersion;
            CatalogFilePath = catalogFilePath;
            _models = models;
            HardwareIds = new List<string>(models.Keys);
        }

        public string FullPath { get; }
        public string PublishedName { get; }
        public string ClassName { get; }
        public string Provider { get; }
        public Version DriverVersion { get; }
        public string CatalogFilePath { get; }
        public IReadOnlyCollection<string> HardwareIds { get; }

        /// <summary>
        /// Install section (DDInstall) the model line for the hardware ID points at; null if not covered.
        /// </summary>
        public string GetInstallSection(string hardwareId)
        {
            return hardwareId != null && _models.TryGetValue(hardwareId, out var installSection) ? installSection : null;
        }
    }
}
