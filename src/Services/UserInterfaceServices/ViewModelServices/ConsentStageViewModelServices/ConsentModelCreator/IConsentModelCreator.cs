/*
 * Declares Create, which builds a ConsentModel for the ConsentType it is given.
 */
using Installer.Models.Enums;
using Installer.Models.ServiceModels;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentModelCreator
{
    public interface IConsentModelCreator
    {
        ConsentModel Create(ConsentType consentType);
    }
}
