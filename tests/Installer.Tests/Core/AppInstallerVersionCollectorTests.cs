/*
 * Checks that the version comes from the MSI version property for .msi paths in any case, and from
 * the file version otherwise, with null for a null path or an MSI version that doesn't parse.
 */
using System;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector;
using Installer.Tests.App.Fakes;
using Xunit;

namespace Installer.Tests.Core
{
    public class AppInstallerVersionCollectorTests
    {
        [Fact]
        public void Version_ComesFromMsiPropertyOrFileVersionByExtension()
        {
            var windows = new FakeWindows { MsiVersion = "2.3.4", FileVersion = new Version(9, 8) };
            // The fake fills both constructor parameters.
            var collector = new AppInstallerVersionCollector(windows, windows);

            Assert.Equal(new Version(2, 3, 4), collector.Collect(@"C:\x\setup.MSI"));
            Assert.Equal(new Version(9, 8), collector.Collect(@"C:\x\setup.exe"));
            Assert.Null(collector.Collect(null));

            windows.MsiVersion = "not a version";
            Assert.Null(collector.Collect(@"C:\x\setup.msi"));
        }
    }
}
