using System;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxCoreFamilyReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxProductFamilyReader;
using Xunit;

namespace Installer.Tests.CoreB
{
    public class GfxFamilyReaderTests
    {
        private readonly GfxProductFamilyReader _productFamilyReader = new GfxProductFamilyReader();

        [Fact]
        public void ProductFamily_ComesFromInstallSectionOfMostSpecificCoveredId()
        {
            // TestData names each install section "Install_{id}".
            var device = TestData.Device("gpu", "ID_WITH_DG2", "ID_WITH_DG1");
            var packageInf = TestData.Inf("Display", "Vendor", "ID_WITH_DG1", "ID_WITH_DG2");
            var inUseOnly = new DeviceDataBundle(device, null, packageInf);

            Assert.Equal(GfxProductFamily.DG2, _productFamilyReader.GetProductFamily(new DeviceDataBundle(device, packageInf, null)));
            Assert.Equal(GfxProductFamily.DG2, _productFamilyReader.GetProductFamily(inUseOnly));
        }

        [Fact]
        public void ProductFamily_IsNullWithoutDisplayInfOrKnownName()
        {
            var device = TestData.Device("dev", "ID_WITH_DG2", "ID_PLAIN");

            Assert.Null(_productFamilyReader.GetProductFamily(new DeviceDataBundle(device, TestData.Inf("MEDIA", "Vendor", "ID_WITH_DG2"), null)));
            Assert.Null(_productFamilyReader.GetProductFamily(new DeviceDataBundle(device, TestData.Inf("Display", "Vendor", "ID_PLAIN"), null)));
        }

        [Fact]
        public void CoreFamily_TableCoversEveryProductFamilyInGenerationOrder()
        {
            var reader = new GfxCoreFamilyReader();

            Assert.DoesNotContain(Enum.GetValues<GfxProductFamily>(), f => reader.GetCoreFamily(f) == GfxCoreFamily.Unknown);
            Assert.True(reader.GetCoreFamily(GfxProductFamily.CometLake) < GfxCoreFamily.IceLake);
            Assert.Equal(GfxCoreFamily.Xe, reader.GetCoreFamily(GfxProductFamily.TigerLake));
            Assert.Equal(GfxCoreFamily.Xe_HPG, reader.GetCoreFamily(GfxProductFamily.DG2));
            Assert.Equal(GfxCoreFamily.Unknown, reader.GetCoreFamily((GfxProductFamily)999));
        }
    }
}
