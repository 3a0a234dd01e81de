/*
 * Declares two run-once setups that return a bool: an async one for auto-install, keyed by
 * operation type and stage, and a synchronous one for an app path.
 */
using System.Threading.Tasks;
using Installer.Core.Models.Enums;

namespace Installer.Services.UserInterfaceServices.Helpers
{
    public interface ISystemStartupConfigurator
    {
        Task<bool> ConfigureRunOnceTaskForAutoInstallAsync(DeviceOperationType deviceOperationType, string autoInstallStage, params string[] additionalParams);

        bool ConfigureRunOnceForApp(string appPath, params string[] additionalParams);
    }
}
