using System.Collections.Generic;
using Installer.Core.Services.Collectors.DeviceCollector;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;

namespace Installer.Tests.CoreB.Fakes
{
    /// <summary>
    /// Serves <see cref="Devices"/> and counts the enumerations.
    /// </summary>
    public class FakeDevicesCollector : IDevicesCollector
    {
        public List<IDevice> Devices { get; } = new List<IDevice>();
        public int Enumerations { get; private set; }

        public ICollection<IDevice> GetPresentDevices()
        {
            Enumerations++;
            return new List<IDevice>(Devices);
        }

        public void Reset()
        {
        }
    }
}
