using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.DeviceCorruptionChecker.Validators
{
    /// <summary>
    /// A device the installer supports reports a Device Manager problem code.
    /// </summary>
    public class DeviceProblemValidator : IDeviceValidator
    {
        private readonly IDeviceBundleCollector _deviceBundleCollector;

        public DeviceProblemValidator(IDeviceBundleCollector deviceBundleCollector)
        {
            _deviceBundleCollector = deviceBundleCollector;
        }

        public DeviceCorruptionType DeviceCorruptionType => DeviceCorruptionType.DeviceProblem;

        public async Task<bool> IsDeviceCorruptedAsync()
        {
            var devices = await _deviceBundleCollector.DisplayAndAudioDevicesSupportedByInstaller;
            var brokenDevice = devices.FirstOrDefault(bundle => bundle.Device.ProblemCode != 0);
            if (brokenDevice != null)
            {
                Logger.Warning($"Device {brokenDevice.Device.DisplayName} reports problem code {brokenDevice.Device.ProblemCode}.");
            }

            return brokenDevice != null;
        }
    }
}
