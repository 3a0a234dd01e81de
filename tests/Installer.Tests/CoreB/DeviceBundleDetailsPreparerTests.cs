using System.Collections.Generic;
using Installer.Core.Models;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Xunit;

namespace Installer.Tests.CoreB
{
    public class DeviceBundleDetailsPreparerTests
    {
        [Fact]
        public void Details_ListHeaderDeviceAndBothInfs()
        {
            var bundle = new DeviceDataBundle(TestData.Device("gpu0", "GFX1"), TestData.Inf("Display", "Vendor", "GFX1"), null);

            var text = new DeviceBundleDetailsPreparer().PrepareDetailedInfoAboutDeviceBundles(new List<DeviceDataBundle> { bundle }, "Header:");

            Assert.StartsWith("Header:", text);
            Assert.Contains("Device \"gpu0\" (gpu0)", text);
            Assert.Contains("Package INF: Vendor.inf, provider Vendor, version 1.0", text);
            Assert.Contains("INF in use: none", text);
        }
    }
}
