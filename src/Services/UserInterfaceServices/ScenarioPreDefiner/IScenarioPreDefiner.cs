/*
 * Declares GetPotentialScenarioAsync, a parameterless awaitable call yielding a
 * DeviceOperationType.
 */
using System.Threading.Tasks;
using Installer.Core.Models.Enums;

namespace Installer.Services.UserInterfaceServices.ScenarioPreDefiner
{
    public interface IScenarioPreDefiner
    {
        Task<DeviceOperationType> GetPotentialScenarioAsync();
    }
}
