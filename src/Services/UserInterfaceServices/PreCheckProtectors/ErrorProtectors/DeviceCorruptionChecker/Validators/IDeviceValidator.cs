/*
 * Pairs a DeviceCorruptionType property with an awaitable IsDeviceCorruptedAsync check, so each
 * validator states which corruption kind it tests.
 */
using System.Threading.Tasks;
using Installer.Core.Models.Enums;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.DeviceCorruptionChecker.Validators
{
    public interface IDeviceValidator
    {
        DeviceCorruptionType DeviceCorruptionType { get; }

        Task<bool> IsDeviceCorruptedAsync();
    }
}
