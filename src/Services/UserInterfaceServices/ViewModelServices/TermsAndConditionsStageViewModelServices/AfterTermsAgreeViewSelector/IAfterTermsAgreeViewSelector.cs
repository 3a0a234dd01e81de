/*
 * Declares SelectViewAfterTermsAgreementAsync, a parameterless awaitable call that yields a
 * BaseViewModel.
 */
using System.Threading.Tasks;
using Installer.ViewModels;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.TermsAndConditionsStageViewModelServices.AfterTermsAgreeViewSelector
{
    public interface IAfterTermsAgreeViewSelector
    {
        Task<BaseViewModel> SelectViewAfterTermsAgreementAsync();
    }
}
