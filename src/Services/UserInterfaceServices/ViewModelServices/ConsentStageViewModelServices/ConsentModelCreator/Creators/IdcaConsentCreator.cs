using Installer.Core.Resources.Languages;
using Installer.Models.Enums;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentModelCreator.Creators
{
    /// <summary>
    /// Consent to the usage-insights program of the data-collection agent (IDCA). The privacy
    /// notice address closes the main text, where the stage shows it as a link.
    /// </summary>
    public class IdcaConsentCreator : IConsentCreator
    {
        public ConsentType ConsentType => ConsentType.Idca;

        public string ConsentHeader => Lang.ConsentView_IdcaConsentHeader;

        public string ConsentText => $"{Lang.ConsentView_IdcaConsentText} {Lang.Link_IdcaPrivacyNotice}";

        public string ConsentDetailedText => Lang.ConsentView_IdcaConsentDetailedText;
    }
}
