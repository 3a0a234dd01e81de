/*
 * Writes a sample INF to a temporary folder, parses it, and checks the Version fields, the
 * hardware IDs and install sections gathered from the models sections, and the choice of INF type.
 * Each test instance owns one temporary directory, which Dispose deletes recursively. Parse
 * overwrites the same sample.inf on every call, and each test fills the DestinationDirs
 * placeholder with 13 or 11.
 */
using System;
using System.IO;
using System.Text;
using Installer.Core.Services.Readers.InfFilesReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Xunit;

namespace Installer.Tests.Core
{
    public class InfFileParserTests : IDisposable
    {
        /// <summary>
        /// The sample covers semicolon comments, a quoted name containing a semicolon, backslash
        /// line continuation, a lower-case ID, %token% lookup in Strings, and both decorated model
        /// sections named by Manufacturer.
        /// </summary>
        private const string DisplayInf = @"; sample display INF
[Version]
Signature   = ""$WINDOWS NT$""
Class       = Display
Provider    = %ProviderName%
DriverVer   = 01/02/2025,31.0.101.1234
CatalogFile = sample.cat

[Manufacturer]
%Mfg% = Models, NTamd64, NTamd64.10.0...16299

[Models]
%Dev1% = Plain_Install, PCI\VEN_ABCD&DEV_0001

[Models.NTamd64]
%Dev2% = Xe_Install, PCI\VEN_abcd&DEV_0002 ; lower case ID, comment

[Models.NTamd64.10.0...16299]
""Literal; Name"" = Other_Install, \
    PCI\VEN_ABCD&DEV_0003, PCI\CC_0300

[DestinationDirs]
DefaultDestDir = {0}
Files.Copy = 11

[Strings]
ProviderName = ""Example Provider""
Mfg = ""Example""
";

        /// <summary>
        /// xUnit creates a new class instance for every test, so tests never share this directory.
        /// </summary>
        private readonly string _directory = Directory.CreateTempSubdirectory().FullName;

        public void Dispose()
        {
            Directory.Delete(_directory, true);
        }

        private IInfFile Parse(string text, string publishedName = null)
        {
            var path = Path.Combine(_directory, "sample.inf");
            // Most INFs are UTF-16 with a byte order mark.
            File.WriteAllText(path, text, Encoding.Unicode);
            // publishedName is passed through unchanged, and a test reads it back as
            // PublishedName.
            return new InfFileParser().Parse(path, publishedName);
        }

        [Fact]
        public void Version_ReadsClassProviderFromStringsDriverVerAndCatalog()
        {
            var inf = Parse(DisplayInf.Replace("{0}", "13"), "oem7.inf");

            Assert.Equal("Display", inf.ClassName);
            // %ProviderName% is resolved through the Strings section, with its quotes stripped.
            Assert.Equal("Example Provider", inf.Provider);
            // Only the part of DriverVer after the comma becomes the version; the date is not part
            // of it.
            Assert.Equal(new Version(31, 0, 101, 1234), inf.DriverVersion);
            // CatalogFile is resolved relative to the folder that holds the INF.
            Assert.Equal(Path.Combine(_directory, "sample.cat"), inf.CatalogFilePath);
            Assert.Equal("oem7.inf", inf.PublishedName);
        }

        [Fact]
        public void Models_CollectsIdsOfUndecoratedAndDecoratedSectionsWithInstallSections()
        {
            var inf = Assert.IsType<DisplayInfFile>(Parse(DisplayInf.Replace("{0}", "13")));

            // IDs come from the undecorated section and then the decorated ones, upper-cased,
            // including both IDs on the continued line.
            Assert.Equal(
                new[] { @"PCI\VEN_ABCD&DEV_0001", @"PCI\VEN_ABCD&DEV_0002", @"PCI\VEN_ABCD&DEV_0003", @"PCI\CC_0300" },
                inf.HardwareIds);
            Assert.Equal("Plain_Install", inf.GetInstallSection(@"PCI\VEN_ABCD&DEV_0001"));
            // Lookups ignore case.
            Assert.Equal("Xe_Install", inf.GetInstallSection(@"pci\ven_abcd&dev_0002"));
            Assert.Equal("Other_Install", inf.GetInstallSection(@"PCI\CC_0300"));
            Assert.Null(inf.GetInstallSection(@"PCI\VEN_ABCD&DEV_9999"));
        }

        [Fact]
        public void Class_PicksTheModelAndDisplayIsLegacyUnlessDestinationDirsNamesDriverStore()
        {
            var dch = Assert.IsType<DisplayInfFile>(Parse(DisplayInf.Replace("{0}", "13")));
            var legacy = Assert.IsType<DisplayInfFile>(Parse(DisplayInf.Replace("{0}", "11")));

            // In DefaultDestDir, 13 is the driver-store directory ID, and 11 makes the INF legacy.
            Assert.False(dch.IsLegacyInfFile());
            Assert.True(legacy.IsLegacyInfFile());
            // Any class other than Display yields a plain InfFile.
            Assert.IsType<InfFile>(Parse(DisplayInf.Replace("Class       = Display", "Class = MEDIA").Replace("{0}", "13")));
        }
    }
}
