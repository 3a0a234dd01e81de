using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Tests.CoreB.Fakes;
using Xunit;

namespace Installer.Tests.CoreB
{
    public class DeviceBundleCollectorTests
    {
        private readonly FakeDevicesCollector _devices = new FakeDevicesCollector();
        private readonly FakeDriverStoreDriverCollector _drivers = new FakeDriverStoreDriverCollector();
        private readonly FakeInfFilesReader _infs = new FakeInfFilesReader();

        private DeviceBundleCollector CreateCollector()
        {
            return new DeviceBundleCollector(_devices, _drivers, _infs);
        }

        [Fact]
        public async Task Matching_PrefersMostSpecificIdAndSkipsUnmatchedDevicesAndExtensionInfs()
        {
            var generic = TestData.Inf("System", "Generic", "ID_GENERIC");
            var specific = TestData.Inf("System", "Specific", "ID_SPECIFIC");
            _infs.Infs.AddRange(new[] { generic, specific, TestData.Inf("Extension", "Ext", "ID_EXT") });
            _devices.Devices.Add(TestData.Device("dev1", "ID_SPECIFIC", "ID_GENERIC"));
            _devices.Devices.Add(TestData.Device("dev2", "ID_OTHER"));
            _devices.Devices.Add(TestData.Device("dev3", "ID_EXT"));
            var inUse = TestData.Inf("System", "Store", "ID_SPECIFIC");
            _drivers.InfByInstanceId["dev1"] = inUse;

            var bundle = Assert.Single(await CreateCollector().DisplayAndOtherDevicesSupportedByInstaller);

            Assert.Equal("dev1", bundle.Device.InstanceId);
            Assert.Same(specific, bundle.MatchingInstallerInf);
            Assert.Same(inUse, bundle.InfUsedByDevice);
        }

        [Fact]
        public async Task Subsets_SplitByClassAndProviderOfInfInUse()
        {
            _infs.Infs.Add(TestData.Inf("Display", "Vendor", "GFX1", "GFX2"));
            _infs.Infs.Add(TestData.Inf("MEDIA", "Vendor", "AUD1", "AUD2"));
            _infs.Infs.Add(TestData.Inf("System", "Vendor", "SYS"));
            foreach (var id in new[] { "GFX1", "GFX2", "AUD1", "AUD2", "SYS" })
            {
                _devices.Devices.Add(TestData.Device(id, id));
            }

            _drivers.InfByInstanceId["GFX1"] = TestData.Inf("Display", "vendor", "GFX1");
            _drivers.InfByInstanceId["GFX2"] = TestData.Inf("Display", "Basic", "GFX2");
            _drivers.InfByInstanceId["AUD1"] = TestData.Inf("MEDIA", "Vendor", "AUD1");
            var collector = CreateCollector();

            Assert.Equal(new[] { "GFX1", "GFX2", "SYS" }, (await collector.DisplayAndOtherDevicesSupportedByInstaller).Select(b => b.Device.InstanceId));
            Assert.Equal(new[] { "GFX1", "GFX2", "AUD1", "AUD2" }, (await collector.DisplayAndAudioDevicesSupportedByInstaller).Select(b => b.Device.InstanceId));
            Assert.Equal(new[] { "GFX1" }, (await collector.IntelDisplayDevicesSupportedByInstallerWithDriversInUse).Select(b => b.Device.InstanceId));
            Assert.Equal(new[] { "AUD1" }, (await collector.AudioDevicesSupportedByInstallerWithDriverInUse).Select(b => b.Device.InstanceId));
        }

        [Fact]
        public async Task Properties_StayCachedUntilResetWhichEnumeratesAgain()
        {
            _infs.Infs.Add(TestData.Inf("Display", "Vendor", "GFX1", "GFX2"));
            _devices.Devices.Add(TestData.Device("GFX1", "GFX1"));
            var collector = CreateCollector();

            var before = collector.DisplayAndOtherDevicesSupportedByInstaller;
            Assert.Single(await before);
            await collector.DisplayAndAudioDevicesSupportedByInstaller;
            Assert.Same(before, collector.DisplayAndOtherDevicesSupportedByInstaller);
            Assert.Equal(1, _devices.Enumerations);

            _devices.Devices.Add(TestData.Device("GFX2", "GFX2"));
            collector.Reset();

            Assert.NotSame(before, collector.DisplayAndOtherDevicesSupportedByInstaller);
            Assert.Equal(2, (await collector.DisplayAndOtherDevicesSupportedByInstaller).Count);
            Assert.Equal(2, _devices.Enumerations);
        }
    }
}
