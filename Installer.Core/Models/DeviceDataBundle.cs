using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Models
{
    /// <summary>
    /// One present device, the package INF that covers its hardware IDs (null if none) and the
    /// INF the device uses now (null if none).
    /// </summary>
    public class DeviceDataBundle
    {
        public DeviceDataBundle(IDevice device, IInfFile matchingInstallerInf, IInfFile infUsedByDevice)
        {
            Device = device;
            MatchingInstallerInf = matchingInstallerInf;
            InfUsedByDevice = infUsedByDevice;
        }

        public IDevice Device { get; }
        public IInfFile MatchingInstallerInf { get; }
        public IInfFile InfUsedByDevice { get; }
    }
}
