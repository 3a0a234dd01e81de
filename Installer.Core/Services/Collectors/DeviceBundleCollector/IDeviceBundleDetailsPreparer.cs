using System.Collections.Generic;
using Installer.Core.Models;

namespace Installer.Core.Services.Collectors.DeviceBundleCollector
{
    /// <summary>
    /// Writes device bundles as log text.
    /// </summary>
    public interface IDeviceBundleDetailsPreparer
    {
        /// <summary>
        /// The header, then per bundle the device, its package INF and the INF it uses now.
        /// </summary>
        string PrepareDetailedInfoAboutDeviceBundles(ICollection<DeviceDataBundle> bundles, string header);
    }
}
