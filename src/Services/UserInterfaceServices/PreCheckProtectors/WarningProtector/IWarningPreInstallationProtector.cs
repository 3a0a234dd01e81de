/*
 * Declares GetBrokenProtectorsAsync, which takes the devices to install and, once awaited, returns
 * a collection of IWarningPreInstallProtector instances.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Protectors;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector
{
    public interface IWarningPreInstallationProtector
    {
        Task<ICollection<IWarningPreInstallProtector>> GetBrokenProtectorsAsync(ICollection<DeviceDataBundle> devicesToInstall);
    }
}
