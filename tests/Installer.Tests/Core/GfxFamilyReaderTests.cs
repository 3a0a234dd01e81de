/*
 * Checks that a GPU's product family is taken from the install section that a Display-class INF
 * maps to the device's hardware IDs, and that the core-family table maps every product family in
 * rising generation order. Devices and INFs come from TestData, so each install section is
 * "Install_" plus its ID.
 */
using System;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxCoreFamilyReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxProductFamilyReader;
using Xunit;

namespace Installer.Tests.Core
{
    public class GfxFamilyReaderTests
    {
        private readonly GfxProductFamilyReader _productFamilyReader = new GfxProductFamilyReader();

        [Fact]
        public void ProductFamily_ComesFromInstallSectionOfMostSpecificCoveredId()
        {
            // TestData names each install section "Install_{id}"; "Xe_HPG" must win over the "Xe" it contains.
            var device = TestData.Device("gpu", "ID_XE_HPG", "ID_ICELAKE");
            // The INF lists both device IDs in the opposite order, so the result cannot come from
            // simply taking the INF's first entry.
            var packageInf = TestData.Inf("Display", "Vendor", "ID_ICELAKE", "ID_XE_HPG");
            // Only the third argument carries the INF here, so the second assertion shows the
            // family is still found when the second argument is null.
            var inUseOnly = new DeviceDataBundle(device, null, packageInf);

            Assert.Equal(GfxProductFamily.Xe_HPG, _productFamilyReader.GetProductFamily(new DeviceDataBundle(device, packageInf, null)));
            Assert.Equal(GfxProductFamily.Xe_HPG, _productFamilyReader.GetProductFamily(inUseOnly));
        }

        [Fact]
        public void ProductFamily_IsNullWithoutDisplayInfOrKnownName()
        {
            var device = TestData.Device("dev", "ID_XE_HPG", "ID_PLAIN");

            // This MEDIA-class INF covers the Xe_HPG ID yet still yields null, because only a
            // Display INF is consulted.
            Assert.Null(_productFamilyReader.GetProductFamily(new DeviceDataBundle(device, TestData.Inf("MEDIA", "Vendor", "ID_XE_HPG"), null)));
            // This Display INF covers only ID_PLAIN, whose section "Install_ID_PLAIN" names no
            // family, so the result is null.
            Assert.Null(_productFamilyReader.GetProductFamily(new DeviceDataBundle(device, TestData.Inf("Display", "Vendor", "ID_PLAIN"), null)));
        }

        [Fact]
        public void CoreFamily_TableCoversEveryProductFamilyInGenerationOrder()
        {
            var reader = new GfxCoreFamilyReader();

            // Every defined product family must map to a real core family, never to Unknown.
            Assert.DoesNotContain(Enum.GetValues<GfxProductFamily>(), f => reader.GetCoreFamily(f) == GfxCoreFamily.Unknown);
            // These comparisons need GfxCoreFamily values ordered by generation, with Unknown
            // below all of them.
            Assert.True(GfxCoreFamily.Unknown < reader.GetCoreFamily(GfxProductFamily.IceLake)
                        && reader.GetCoreFamily(GfxProductFamily.IceLake) < reader.GetCoreFamily(GfxProductFamily.Xe)
                        && reader.GetCoreFamily(GfxProductFamily.Xe) < reader.GetCoreFamily(GfxProductFamily.Xe_HPG));
            // A value outside the enum falls back to Unknown instead of throwing.
            Assert.Equal(GfxCoreFamily.Unknown, reader.GetCoreFamily((GfxProductFamily)999));
        }
    }
}
