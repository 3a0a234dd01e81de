using System.Collections.Generic;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader
{
    /// <summary>
    /// Reads the INFs shipped in the installer package.
    /// </summary>
    public interface IInfFilesReader
    {
        /// <summary>
        /// Every *.inf below the package's drivers folder, parsed once; empty when there is no such folder.
        /// </summary>
        ICollection<IInfFile> GetPackageInfFiles();
    }
}
