using Installer.Models.Enums;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentModelCreator.Creators
{
    /// <summary>
    /// Creates WINE consent info, based on ConsentType selected.
    /// </summary>
    public interface IConsentCreator
    {
        /// <summary>
        /// Consent type this creator serves; used to pick the creator for a request.
        /// </summary>
        ConsentType ConsentType { get; }

        string ConsentHeader { get; }

        string ConsentText { get; }

        string ConsentDetailedText { get; }
    }
}
