/*
 * Exposes IsVisible through AsyncLazy<bool> from Installer.Core.Models rather than as a plain
 * bool.
 */
using Installer.Core.Models;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.TermsAndConditionsStageViewModelServices
{
    public interface IEgTermsManager
    {
        AsyncLazy<bool> IsVisible { get; }
    }
}
