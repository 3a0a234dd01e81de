/*
 * Collects the warning protectors that report broken for the devices to install, awaiting them one
 * at a time so the result keeps registration order.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Utilities.Logging;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Protectors;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector
{
    /// <summary>
    /// Runs every protector in registration order and keeps the broken ones in that order.
    /// </summary>
    public class WarningPreInstallationProtector : IWarningPreInstallationProtector
    {
        private readonly IEnumerable<IWarningPreInstallProtector> _protectors;

        public WarningPreInstallationProtector(IEnumerable<IWarningPreInstallProtector> protectors)
        {
            _protectors = protectors;
        }

        public async Task<ICollection<IWarningPreInstallProtector>> GetBrokenProtectorsAsync(ICollection<DeviceDataBundle> devicesToInstall)
        {
            var brokenProtectors = new List<IWarningPreInstallProtector>();
            // Protectors run one after another, not in parallel, so a slow one delays the rest but
            // the list order stays stable.
            foreach (var protector in _protectors)
            {
                try
                {
                    // ConfigureAwait(false) lets the loop continue off the caller's context, such
                    // as the UI thread.
                    if (await protector.IsProtectionBrokenAsync(devicesToInstall).ConfigureAwait(false))
                    {
                        Logger.Warning($"Pre-install protection {protector.GetType().Name} is broken.");
                        brokenProtectors.Add(protector);
                    }
                }
                catch (Exception e)
                {
                    // A protector that cannot run does not block the installation.
                    Logger.Exception(e, $"Something went wrong while running the pre-install protection {protector.GetType().Name}.");
                }
            }

            // The list is empty when nothing is broken; a protector that threw is not in it.
            return brokenProtectors;
        }
    }
}
