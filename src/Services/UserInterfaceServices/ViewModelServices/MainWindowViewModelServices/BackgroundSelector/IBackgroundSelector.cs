/*
 * Declares CanRunDynamicBackgroundAsync, a parameterless awaitable bool query.
 */
using System.Threading.Tasks;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.MainWindowViewModelServices.BackgroundSelector
{
    public interface IBackgroundSelector
    {
        Task<bool> CanRunDynamicBackgroundAsync();
    }
}
