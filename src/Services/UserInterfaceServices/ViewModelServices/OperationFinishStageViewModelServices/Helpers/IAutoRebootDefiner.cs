/*
 * Declares ExecuteAutoRebootAsync, a parameterless awaitable call yielding a bool.
 */
using System.Threading.Tasks;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers
{
    public interface IAutoRebootDefiner
    {
        Task<bool> ExecuteAutoRebootAsync();
    }
}
