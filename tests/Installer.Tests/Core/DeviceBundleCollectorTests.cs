/*
 * Tests how DeviceBundleCollector matches present devices to package INFs and splits them into
 * subsets. FakeWindows supplies the devices, the package INFs and the INF each device uses now.
 * Each test starts with no devices or INFs, adds its own, and reads the collector's awaited
 * properties. The fake's Enumerations count shows when the collector enumerates again.
 */
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Tests.App.Fakes;
using Xunit;

namespace Installer.Tests.Core
{
    public class DeviceBundleCollectorTests
    {
        private readonly FakeWindows _windows = new FakeWindows();

        /// <summary>
        /// The fake's default display device and INF are cleared so each test sees only what it
        /// adds.
        /// </summary>
        public DeviceBundleCollectorTests()
        {
            _windows.Devices.Clear();
            _windows.PackageInfs.Clear();
        }

        private DeviceBundleCollector CreateCollector()
        {
            // The same fake serves all three interfaces the collector takes.
            return new DeviceBundleCollector(_windows, _windows, _windows);
        }

        [Fact]
        public async Task Matching_PrefersMostSpecificIdAndSkipsUnmatchedDevicesAndExtensionInfs()
        {
            var generic = TestData.Inf("System", "Generic", "ID_GENERIC");
            var specific = TestData.Inf("System", "Specific", "ID_SPECIFIC");
            _windows.PackageInfs.AddRange(new[] { generic, specific, TestData.Inf("Extension", "Ext", "ID_EXT") });
            // dev1 is matched by two INFs, dev2 by none, and dev3 only by the Extension-class INF.
            // Only dev1 is expected, with the INF for its earlier, more specific ID.
            _windows.Devices.Add(TestData.Device("dev1", "ID_SPECIFIC", "ID_GENERIC"));
            _windows.Devices.Add(TestData.Device("dev2", "ID_OTHER"));
            _windows.Devices.Add(TestData.Device("dev3", "ID_EXT"));
            var inUse = TestData.Inf("System", "Store", "ID_SPECIFIC");
            _windows.InfInUse["dev1"] = inUse;

            var bundle = Assert.Single(await CreateCollector().DisplayAndOtherDevicesSupportedByInstaller);

            Assert.Equal("dev1", bundle.Device.InstanceId);
            Assert.Same(specific, bundle.MatchingInstallerInf);
            Assert.Same(inUse, bundle.InfUsedByDevice);
        }

        [Fact]
        public async Task Subsets_SplitByClassAndProviderOfInfInUse()
        {
            _windows.PackageInfs.Add(TestData.Inf("Display", "Vendor", "GFX1", "GFX2"));
            _windows.PackageInfs.Add(TestData.Inf("MEDIA", "Vendor", "AUD1", "AUD2"));
            _windows.PackageInfs.Add(TestData.Inf("System", "Vendor", "SYS"));
            foreach (var id in new[] { "GFX1", "GFX2", "AUD1", "AUD2", "SYS" })
            {
                _windows.Devices.Add(TestData.Device(id, id));
            }

            // GFX1's in-use provider differs only in case from the package's and still counts as
            // in use. GFX2's in-use INF has another provider, and AUD2 and SYS have no driver in
            // use.
            _windows.InfInUse["GFX1"] = TestData.Inf("Display", "vendor", "GFX1");
            _windows.InfInUse["GFX2"] = TestData.Inf("Display", "Basic", "GFX2");
            _windows.InfInUse["AUD1"] = TestData.Inf("MEDIA", "Vendor", "AUD1");
            var collector = CreateCollector();

            // Display-and-other leaves out the MEDIA devices and display-and-audio leaves out SYS.
            // The in-use subsets keep only devices whose current INF matches the package's class
            // and provider.
            Assert.Equal(new[] { "GFX1", "GFX2", "SYS" }, (await collector.DisplayAndOtherDevicesSupportedByInstaller).Select(b => b.Device.InstanceId));
            Assert.Equal(new[] { "GFX1", "GFX2", "AUD1", "AUD2" }, (await collector.DisplayAndAudioDevicesSupportedByInstaller).Select(b => b.Device.InstanceId));
            Assert.Equal(new[] { "GFX1" }, (await collector.IntelDisplayDevicesSupportedByInstallerWithDriversInUse).Select(b => b.Device.InstanceId));
            Assert.Equal(new[] { "AUD1" }, (await collector.AudioDevicesSupportedByInstallerWithDriverInUse).Select(b => b.Device.InstanceId));
        }

        [Fact]
        public async Task Properties_StayCachedUntilResetWhichEnumeratesAgain()
        {
            _windows.PackageInfs.Add(TestData.Inf("Display", "Vendor", "GFX1", "GFX2"));
            _windows.Devices.Add(TestData.Device("GFX1", "GFX1"));
            var collector = CreateCollector();

            var before = collector.DisplayAndOtherDevicesSupportedByInstaller;
            Assert.Single(await before);
            // Awaiting a second property doesn't enumerate again: both results came from one
            // GetPresentDevices call.
            await collector.DisplayAndAudioDevicesSupportedByInstaller;
            Assert.Same(before, collector.DisplayAndOtherDevicesSupportedByInstaller);
            Assert.Equal(1, _windows.Enumerations);

            _windows.Devices.Add(TestData.Device("GFX2", "GFX2"));
            // Reset drops the cached results, so the next read is a new task that sees GFX2 and
            // enumerates a second time.
            collector.Reset();

            Assert.NotSame(before, collector.DisplayAndOtherDevicesSupportedByInstaller);
            Assert.Equal(2, (await collector.DisplayAndOtherDevicesSupportedByInstaller).Count);
            Assert.Equal(2, _windows.Enumerations);
        }
    }
}
