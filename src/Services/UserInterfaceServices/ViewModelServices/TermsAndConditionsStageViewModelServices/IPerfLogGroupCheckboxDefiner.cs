/*
 * Declares IsVisibleAsync, a parameterless awaitable bool query.
 */
using System.Threading.Tasks;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.TermsAndConditionsStageViewModelServices
{
    public interface IPerfLogGroupCheckboxDefiner
    {
        Task<bool> IsVisibleAsync();
    }
}
