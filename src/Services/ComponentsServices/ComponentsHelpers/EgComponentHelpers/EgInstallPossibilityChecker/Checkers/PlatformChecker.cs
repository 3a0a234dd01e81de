/*
 * Allows the Eg component only when at least one display or other device supported by the
 * installer belongs to a graphics core family at or after Xe_HPG. Devices are tested one by one,
 * and the search stops at the first match. An empty device collection gives false, and so does an
 * exception.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxCoreFamilyReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxProductFamilyReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker;
using System;
using System.Linq;
using System.Threading.Tasks;


namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker.Checkers
{
    public class PlatformChecker : IEgInstallPossibilityChecker
    {
        private readonly IDeviceBundleCollector _deviceBundleCollector;
        private readonly IGfxProductFamilyReader _gfxProductFamilyReader;
        private readonly IGfxCoreFamilyReader _gfxCoreFamilyReader;

        public PlatformChecker(
            IDeviceBundleCollector deviceBundleCollector,
            IGfxProductFamilyReader gfxProductFamilyReader,
            IGfxCoreFamilyReader gfxCoreFamilyReader
        )
        {
            _deviceBundleCollector = deviceBundleCollector;
            _gfxCoreFamilyReader = gfxCoreFamilyReader;
            _gfxProductFamilyReader = gfxProductFamilyReader;
        }

        public async Task<bool> IsPossibleAsync(string installerPath)
        {
            try
            {
                // The collector's property is awaited to get the device bundles, then Any tests
                // each bundle.
                return (await _deviceBundleCollector.DisplayAndOtherDevicesSupportedByInstaller).Any(IsDeviceSupportedByIgccNext);
            }
            catch (Exception exc)
            {
                Logger.Exception(exc, "Something went wrong while checking possibility of the Endurance Gaming installation depending on platform.");
            }

            return false;
        }

        private bool IsDeviceSupportedByIgccNext(Core.Models.DeviceDataBundle deviceDataBundle)
        {
            // A device counts only when either the installer INF matched to it or the INF it
            // currently uses is a DisplayInfFile. Any other device is rejected without reading its
            // families.
            if (deviceDataBundle.MatchingInstallerInf is DisplayInfFile || deviceDataBundle.InfUsedByDevice is DisplayInfFile)
            {
                var productFamily = _gfxProductFamilyReader.GetProductFamily(deviceDataBundle);
                if (productFamily == null)
                {
                    return false;
                }

                var coreFamily = _gfxCoreFamilyReader.GetCoreFamily(productFamily.Value);
                // The comparison relies on the numeric order of GfxCoreFamily values: every member
                // whose value is at or above Xe_HPG passes.
                return coreFamily >= GfxCoreFamily.Xe_HPG;
            }

            return false;
        }
    }
}
