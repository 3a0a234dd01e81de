/*
 * Allows IGCC Next to be shown when the IGCC Next support definer accepts at least one display or
 * other device that the installer supports. Errors are logged and mean not visible.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextSupportDefiner;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker.Checkers
{
    public class PlatformChecker : IIgccNextVisibilityChecker
    {
        private readonly IDeviceBundleCollector _deviceBundleCollector;
        private readonly IIgccNextSupportDefiner _igccNextSupportDefiner;

        public PlatformChecker(
            IDeviceBundleCollector deviceBundleCollector,
            IIgccNextSupportDefiner igccNextSupportDefiner)
        {
            _deviceBundleCollector = deviceBundleCollector;
            _igccNextSupportDefiner = igccNextSupportDefiner;
        }

        public async Task<bool> CanBeVisibleAsync(string installerPath)
        {
            try
            {
                // The device list comes from an awaited collector property. Any gives false for an
                // empty list and stops at the first supported bundle.
                // IgccNextSupportDefiner.IsSupported returns false rather than throwing for bad
                // bundles.
                return (await _deviceBundleCollector.DisplayAndOtherDevicesSupportedByInstaller).Any(_igccNextSupportDefiner.IsSupported);
            }
            catch (Exception e)
            {
                Logger.Exception(
                    e,
                    "Something went wrong while checking if IGCC Next can be visible on UI depending on platform support.");
            }

            return false;
        }
    }
}
