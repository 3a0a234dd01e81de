/*
 * Declares CreateAsync, a parameterless awaitable call yielding a string.
 */
using System.Threading.Tasks;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.TermsAndConditionsStageViewModelServices
{
    public interface IAgreementTextCreator
    {
        Task<string> CreateAsync();
    }
}
