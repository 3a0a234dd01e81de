using System.Collections.Generic;
using Installer.Core.Services.Readers.InfFilesReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Tests.CoreB.Fakes
{
    public class FakeInfFilesReader : IInfFilesReader
    {
        public List<IInfFile> Infs { get; } = new List<IInfFile>();

        public ICollection<IInfFile> GetPackageInfFiles()
        {
            return Infs;
        }
    }
}
