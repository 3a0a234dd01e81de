using System;
using Installer.Core.Services.GeneralHelpers.FileHelpers.FileWrappers;

namespace Installer.Tests.CoreB.Fakes
{
    public class FakeFileWrappers : IFileWrappers
    {
        public Version FileVersion { get; set; }

        public Version GetFileVersion(string path)
        {
            return FileVersion;
        }
    }
}
