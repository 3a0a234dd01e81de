using System;
using System.Collections.Generic;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileModels
{
    /// <summary>
    /// A parsed driver INF (any setup class but Display, which is <see cref="DisplayInfFile"/>).
    /// </summary>
    public class InfFile : IInfFile
    {
        // Hardware ID -> (device description, install section) of the model line that names it.
        private readonly IReadOnlyDictionary<string, (string Description, string InstallSection)> _models;

        /// <param name="models">Hardware ID (case-insensitive keys) -> description and install section.</param>
        public InfFile(string fullPath, string publishedName, string className, string provider, Version driverVersion,
            string catalogFilePath, IReadOnlyDictionary<string, (string Description, string InstallSection)> models)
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

        public string GetDeviceDescription(string hardwareId)
        {
            return hardwareId != null && _models.TryGetValue(hardwareId, out var model) ? model.Description : null;
        }

        /// <summary>
        /// Install section (DDInstall) the model line for the hardware ID points at; null if not covered.
        /// </summary>
        public string GetInstallSection(string hardwareId)
        {
            return hardwareId != null && _models.TryGetValue(hardwareId, out var model) ? model.InstallSection : null;
        }
    }
}
