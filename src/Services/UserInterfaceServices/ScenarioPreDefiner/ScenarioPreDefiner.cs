using System;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.UserInterfaceServices.ScenarioPreDefiner
{
    /// <summary>
    /// Guesses the scenario before the drivers are prepared: a new user when no supported display
    /// device runs the package vendor's driver yet, an update otherwise. Decided once and cached.
    /// </summary>
    public class ScenarioPreDefiner : IScenarioPreDefiner
    {
        private readonly IDeviceBundleCollector _deviceBundleCollector;
        private readonly Lazy<Task<DeviceOperationType>> _potentialScenario;

        public ScenarioPreDefiner(IDeviceBundleCollector deviceBundleCollector)
        {
            _deviceBundleCollector = deviceBundleCollector;
            _potentialScenario = new Lazy<Task<DeviceOperationType>>(DefinePotentialScenarioAsync);
        }

        public Task<DeviceOperationType> GetPotentialScenarioAsync()
        {
            return _potentialScenario.Value;
        }

        private async Task<DeviceOperationType> DefinePotentialScenarioAsync()
        {
            try
            {
                var displayDevicesWithVendorDriver = await _deviceBundleCollector.IntelDisplayDevicesSupportedByInstallerWithDriversInUse;

                return displayDevicesWithVendorDriver.Any()
                    ? DeviceOperationType.Install
                    : DeviceOperationType.NewUserInstall;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while defining the potential scenario.");
            }

            // A new user sees every consent, so nothing is taken as agreed unseen.
            return DeviceOperationType.NewUserInstall;
        }
    }
}
