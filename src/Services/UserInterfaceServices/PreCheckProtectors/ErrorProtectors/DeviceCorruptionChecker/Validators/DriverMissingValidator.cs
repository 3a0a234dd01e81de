using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.DeviceCorruptionChecker.Validators
{
    /// <summary>
    /// A display device covered by the package's display INF uses no driver at all.
    /// </summary>
    public class DriverMissingValidator : IDeviceValidator
    {
        private readonly IDeviceBundleCollector _deviceBundleCollector;

        public DriverMissingValidator(IDeviceBundleCollector deviceBundleCollector)
        {
            _deviceBundleCollector = deviceBundleCollector;
        }

        public DeviceCorruptionType DeviceCorruptionType => DeviceCorruptionType.DriverMissing;

        public async Task<bool> IsDeviceCorruptedAsync()
        {
            var devices = await _deviceBundleCollector.DisplayAndAudioDevicesSupportedByInstaller;
            var deviceWithoutDriver = devices.FirstOrDefault(bundle => bundle.MatchingInstallerInf is DisplayInfFile && bundle.InfUsedByDevice == null);
            if (deviceWithoutDriver != null)
            {
                Logger.Warning($"Display device {deviceWithoutDriver.Device.DisplayName} has no driver in use.");
            }

            return deviceWithoutDriver != null;
        }
    }
}
