/*
 * Works out the graphics core family of the platform from the device bundles the installer
 * supports. GetGfxCoreFamilyAsync awaits the bundle collector and maps each display-related bundle
 * to a product family and then to a core family. It keeps the highest value after a descending
 * sort. The constructor wraps that method in the NewestPlatformCoreFamily AsyncLazy so consumers
 * can await the property. Failures are logged and reported as GfxCoreFamily.Unknown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxCoreFamilyReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxProductFamilyReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.StartWindowsViewModelServices.CoreFamilyDefiner
{
    public class CoreFamilyDefiner : ICoreFamilyDefiner
    {
        private readonly IDeviceBundleCollector _deviceBundleCollector;
        private readonly IGfxProductFamilyReader _gfxProductFamilyReader;
        private readonly IGfxCoreFamilyReader _gfxCoreFamilyReader;

        public CoreFamilyDefiner(IDeviceBundleCollector deviceBundleCollector, IGfxProductFamilyReader gfxProductFamilyReader, IGfxCoreFamilyReader gfxCoreFamilyReader)
        {
            _deviceBundleCollector = deviceBundleCollector;
            _gfxCoreFamilyReader = gfxCoreFamilyReader;
            _gfxProductFamilyReader = gfxProductFamilyReader;

            // Hands the method itself, not its result, to AsyncLazy. The readers are assigned
            // above it.
            NewestPlatformCoreFamily = new AsyncLazy<GfxCoreFamily>(GetGfxCoreFamilyAsync);
        }

        public AsyncLazy<GfxCoreFamily> NewestPlatformCoreFamily { get; }

        public async Task<GfxCoreFamily> GetGfxCoreFamilyAsync()
        {
            try
            {
                var displaySupportedBundles = await _deviceBundleCollector.DisplayAndOtherDevicesSupportedByInstaller;

                // Sorting is by the enum's underlying value, highest first, so a core family from
                // any bundle wins over a lower one and over the Unknown entries when its value is
                // higher. With no bundles at all, FirstOrDefault returns the enum's default value.
                var coreFamily = GetCoreFamilies(displaySupportedBundles)
                    .OrderByDescending(c => c)
                    .FirstOrDefault();

                Logger.Message($"Graphics Core Family: {coreFamily}");

                return coreFamily;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while defining platform core family.");
            }

            // Reached only when collecting bundles or reading families throws.
            return GfxCoreFamily.Unknown;
        }

        /// <summary>
        /// This is a lazy iterator, so the readers run only while the sort above enumerates it, and
        /// their exceptions surface inside the try of GetGfxCoreFamilyAsync.
        /// </summary>
        private IEnumerable<GfxCoreFamily> GetCoreFamilies(ICollection<DeviceDataBundle> deviceDataBundles)
        {
            foreach (var deviceDataBundle in deviceDataBundles)
            {
                // A bundle counts as display when either the installer's matching INF or the INF
                // the device currently uses is a DisplayInfFile.
                if (deviceDataBundle.MatchingInstallerInf is DisplayInfFile || deviceDataBundle.InfUsedByDevice is DisplayInfFile)
                {
                    var productFamily = _gfxProductFamilyReader.GetProductFamily(deviceDataBundle);

                    // The product family comes back as a nullable value; a bundle it cannot
                    // classify contributes no core family.
                    if (productFamily is not null)
                    {
                        yield return _gfxCoreFamilyReader.GetCoreFamily(productFamily.Value);
                    }
                }

                // Runs for every bundle, display or not, so each bundle adds Unknown to the
                // sequence next to any core family it produced.
                yield return GfxCoreFamily.Unknown;
            }
        }
    }
}
