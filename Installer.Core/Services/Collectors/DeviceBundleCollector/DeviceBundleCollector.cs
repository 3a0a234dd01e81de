/*
 * Builds, once per Reset, the list of present devices the package has a driver for, and exposes
 * four filtered views of it as lazily started async values. Reset creates one shared AsyncLazy
 * over CollectBundles and four subset AsyncLazys that each await it. Whichever property is awaited
 * first triggers the single collection, and the others reuse its result. The lock only guards
 * swapping the four references, so a caller holding an old AsyncLazy keeps its old result after
 * Reset. A collection failure is logged, and the bundles gathered so far are kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Services.Collectors.DeviceCollector;
using Installer.Core.Services.Collectors.DriverCollector;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.Collectors.DeviceBundleCollector
{
    /// <summary>
    /// Matches each present device's IDs, most specific first, against the package INFs (Extension INFs left out:
    /// they only add to a base driver) and attaches the INF the device uses now. A device is audio when its
    /// package INF is of the MEDIA class, display when it is a <see cref="DisplayInfFile"/>.
    /// </summary>
    public class DeviceBundleCollector : IDeviceBundleCollector
    {
        private const string AudioClassName = "MEDIA";
        private const string ExtensionClassName = "Extension";

        private readonly IDevicesCollector _devicesCollector;
        private readonly IDriverStoreDriverCollector _driverStoreDriverCollector;
        private readonly IInfFilesReader _infFilesReader;
        /// <summary>
        /// Guards the four AsyncLazy fields; Reset replaces all four together under it.
        /// </summary>
        private readonly object _lock = new object();

        private AsyncLazy<ICollection<DeviceDataBundle>> _displayAndOther;
        private AsyncLazy<ICollection<DeviceDataBundle>> _displayAndAudio;
        private AsyncLazy<ICollection<DeviceDataBundle>> _displayWithDriversInUse;
        private AsyncLazy<ICollection<DeviceDataBundle>> _audioWithDriverInUse;

        public DeviceBundleCollector(IDevicesCollector devicesCollector, IDriverStoreDriverCollector driverStoreDriverCollector,
            IInfFilesReader infFilesReader)
        {
            _devicesCollector = devicesCollector;
            _driverStoreDriverCollector = driverStoreDriverCollector;
            _infFilesReader = infFilesReader;
            // Reset also serves as initialisation; nothing is collected until a property is
            // awaited or started.
            Reset();
        }

        public AsyncLazy<ICollection<DeviceDataBundle>> DisplayAndOtherDevicesSupportedByInstaller
        {
            get { lock (_lock) { return _displayAndOther; } }
        }

        public AsyncLazy<ICollection<DeviceDataBundle>> DisplayAndAudioDevicesSupportedByInstaller
        {
            get { lock (_lock) { return _displayAndAudio; } }
        }

        public AsyncLazy<ICollection<DeviceDataBundle>> IntelDisplayDevicesSupportedByInstallerWithDriversInUse
        {
            get { lock (_lock) { return _displayWithDriversInUse; } }
        }

        public AsyncLazy<ICollection<DeviceDataBundle>> AudioDevicesSupportedByInstallerWithDriverInUse
        {
            get { lock (_lock) { return _audioWithDriverInUse; } }
        }

        public void Reset()
        {
            // The four subsets share one collection run.
            var allBundles = new AsyncLazy<ICollection<DeviceDataBundle>>(() => Task.FromResult(CollectBundles()));

            lock (_lock)
            {
                // Everything that is not audio: display devices plus any other class the package
                // INFs cover.
                _displayAndOther = CreateSubset(allBundles, b => !IsAudio(b));
                _displayAndAudio = CreateSubset(allBundles, b => IsDisplay(b) || IsAudio(b));
                // Needs a display package INF and an INF in use from the same provider; a device
                // with no INF in use is left out.
                _displayWithDriversInUse = CreateSubset(allBundles, b => IsDisplay(b) && UsesPackageProvider(b));
                _audioWithDriverInUse = CreateSubset(allBundles, b => IsAudio(b) && UsesPackageProvider(b));
            }
        }

        private static AsyncLazy<ICollection<DeviceDataBundle>> CreateSubset(AsyncLazy<ICollection<DeviceDataBundle>> allBundles,
            Func<DeviceDataBundle, bool> predicate)
        {
            // Each subset filters the shared result once and copies it into its own list, which
            // every later await reuses.
            return new AsyncLazy<ICollection<DeviceDataBundle>>(async () => (await allBundles).Where(predicate).ToList());
        }

        private static bool IsDisplay(DeviceDataBundle bundle)
        {
            return bundle.MatchingInstallerInf is DisplayInfFile;
        }

        /// <summary>
        /// MatchingInstallerInf cannot be null here, because CollectBundles only adds bundles that
        /// have a matching INF.
        /// </summary>
        private static bool IsAudio(DeviceDataBundle bundle)
        {
            return string.Equals(bundle.MatchingInstallerInf.ClassName, AudioClassName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Provider names are compared ignoring case, so "Example" and "EXAMPLE" count as one
        /// provider.
        /// </summary>
        private static bool UsesPackageProvider(DeviceDataBundle bundle)
        {
            return bundle.InfUsedByDevice != null
                   && string.Equals(bundle.InfUsedByDevice.Provider, bundle.MatchingInstallerInf.Provider, StringComparison.OrdinalIgnoreCase);
        }

        private ICollection<DeviceDataBundle> CollectBundles()
        {
            var bundles = new List<DeviceDataBundle>();

            try
            {
                // Extension INFs are dropped before matching, so a device resolves to its base
                // driver INF.
                var packageInfs = _infFilesReader.GetPackageInfFiles()
                    .Where(inf => !string.Equals(inf.ClassName, ExtensionClassName, StringComparison.OrdinalIgnoreCase))
                    .ToList();

                // A device that matches no package INF is skipped.
                foreach (var device in _devicesCollector.GetPresentDevices())
                {
                    var matchingInf = FindMatchingInf(device, packageInfs);

                    if (matchingInf != null)
                    {
                        // The INF in use is null when the device has no driver INF name or reading
                        // it fails.
                        bundles.Add(new DeviceDataBundle(device, matchingInf, _driverStoreDriverCollector.GetInfUsedByDevice(device)));
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while collecting the devices supported by the installer.");
            }

            return bundles;
        }

        private static IInfFile FindMatchingInf(IDevice device, ICollection<IInfFile> packageInfs)
        {
            // IDs come most specific first, so the first ID listed by any package INF decides the
            // match. For example, an INF listing a device's subsystem ID wins over one listing
            // only its bare device ID. Null HardwareIds counts as no IDs.
            foreach (var id in device.HardwareIds ?? Array.Empty<string>())
            {
                // Among INFs listing the same ID, the first in package order wins.
                var inf = packageInfs.FirstOrDefault(i => i.HardwareIds.Contains(id, StringComparer.OrdinalIgnoreCase));

                if (inf != null)
                {
                    return inf;
                }
            }

            return null;
        }
    }
}
