using System.Collections.Generic;
using Installer.Core.Models;

namespace Installer.Core.Services.Collectors.DeviceBundleCollector
{
    /// <summary>
    /// Present devices the installer package has a driver for, paired with their package INF and the INF they use
    /// now. Each property returns the same cached value until <see cref="Reset"/>.
    /// </summary>
    public interface IDeviceBundleCollector
    {
        /// <summary>
        /// Every supported device but audio ones.
        /// </summary>
        AsyncLazy<ICollection<DeviceDataBundle>> DisplayAndOtherDevicesSupportedByInstaller { get; }

        /// <summary>
        /// Supported display and audio devices.
        /// </summary>
        AsyncLazy<ICollection<DeviceDataBundle>> DisplayAndAudioDevicesSupportedByInstaller { get; }

        /// <summary>
        /// Supported display devices whose INF in use comes from the provider of their package INF.
        /// </summary>
        AsyncLazy<ICollection<DeviceDataBundle>> IntelDisplayDevicesSupportedByInstallerWithDriversInUse { get; }

        /// <summary>
        /// Supported audio devices whose INF in use comes from the provider of their package INF.
        /// </summary>
        AsyncLazy<ICollection<DeviceDataBundle>> AudioDevicesSupportedByInstallerWithDriverInUse { get; }

        /// <summary>
        /// Replaces every property's value, so the next await collects again.
        /// </summary>
        void Reset();
    }
}
