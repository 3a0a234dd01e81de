using System;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector;
using Installer.Tests.CoreB.Fakes;
using Xunit;

namespace Installer.Tests.CoreB
{
    public class AppInstallerVersionCollectorTests
    {
        [Fact]
        public void Version_ComesFromMsiPropertyOrFileVersionByExtension()
        {
            var msiApi = new FakeMsiApi { ProductVersion = "2.3.4" };
            var collector = new AppInstallerVersionCollector(msiApi, new FakeFileWrappers { FileVersion = new Version(9, 8) });

            Assert.Equal(new Version(2, 3, 4), collector.Collect(@"C:\x\setup.MSI"));
            Assert.Equal(new Version(9, 8), collector.Collect(@"C:\x\setup.exe"));
            Assert.Null(collector.Collect(null));

            msiApi.ProductVersion = "not a version";
            Assert.Null(collector.Collect(@"C:\x\setup.msi"));
        }
    }
}
