/*
 * Passes the IGCC Next install check when at least one device bundle that the installer supports,
 * display or otherwise, is judged supported by the support definer. Errors are logged and give
 * false.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextSupportDefiner;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker.Checkers
{
    public class PlatformChecker : IIgccNextInstallPossibilityChecker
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

        public async Task<bool> IsPossibleAsync(string installerPath)
        {
            try
            {
                // Any returns false for an empty device list, so a machine with no supported
                // devices fails this check. Any also stops at the first supported bundle.
                // IgccNextSupportDefiner.IsSupported catches its own errors and returns false for
                // bad bundles.
                return (await _deviceBundleCollector.DisplayAndOtherDevicesSupportedByInstaller).Any(_igccNextSupportDefiner.IsSupported);
            }
            catch (Exception e)
            {
                Logger.Exception(
                    e,
                    "Something went wrong while checking possibility of the IGCC Next installation depending on platform support.");
            }

            return false;
        }
    }
}
