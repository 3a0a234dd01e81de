using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Collectors.DriverCollector
{
    /// <summary>
    /// INFs the devices use now, read once per device and kept until <see cref="Reset"/>.
    /// </summary>
    public interface IDriverStoreDriverCollector
    {
        /// <summary>
        /// The INF (e.g. %WINDIR%\INF\oem12.inf, PublishedName "oem12.inf") of the device's driver; null when the
        /// device has no driver.
        /// </summary>
        IInfFile GetInfUsedByDevice(IDevice device);

        /// <summary>
        /// Drops the kept INFs, so the next call reads again.
        /// </summary>
        void Reset();
    }
}
