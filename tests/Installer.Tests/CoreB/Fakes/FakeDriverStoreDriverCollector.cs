using System.Collections.Generic;
using Installer.Core.Services.Collectors.DriverCollector;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Tests.CoreB.Fakes
{
    /// <summary>
    /// INF in use by device instance ID.
    /// </summary>
    public class FakeDriverStoreDriverCollector : IDriverStoreDriverCollector
    {
        public Dictionary<string, IInfFile> InfByInstanceId { get; } = new Dictionary<string, IInfFile>();

        public IInfFile GetInfUsedByDevice(IDevice device)
        {
            return InfByInstanceId.TryGetValue(device.InstanceId, out var inf) ? inf : null;
        }

        public void Reset()
        {
        }
    }
}
