using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.DeviceCorruptionChecker.Validators
{
    /// <summary>
    /// A display device running the package vendor's driver (the set Repair acts on) reports a Device Manager problem
    /// code; a device with no driver or with the system's driver is a fresh install, not a corruption.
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
            var devices = await _deviceBundleCollector.IntelDisplayDevicesSupportedByInstallerWithDriversInUse;
            var brokenDevice = devices.FirstOrDefault(bundle => bundle.Device.ProblemCode != 0);
            if (brokenDevice != null)
            {
                Logger.Warning($"Device {brokenDevice.Device.DisplayName} reports problem code {brokenDevice.Device.ProblemCode}.");
            }

            return brokenDevice != null;
        }
    }
}
