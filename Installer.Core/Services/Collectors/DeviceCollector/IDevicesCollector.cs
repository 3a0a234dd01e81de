using System.Collections.Generic;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;

namespace Installer.Core.Services.Collectors.DeviceCollector
{
    /// <summary>
    /// Present Plug and Play devices, enumerated once and kept until <see cref="Reset"/>.
    /// </summary>
    public interface IDevicesCollector
    {
        ICollection<IDevice> GetPresentDevices();

        /// <summary>
        /// Drops the kept devices, so the next call enumerates again.
        /// </summary>
        void Reset();
    }
}
