/*
 * Builds the endurance gaming line of the update stage's component description, or an empty string
 * when it should not be listed. The line needs an internet connection and an available endurance
 * gaming extra that reports installation is possible. It also needs the NoExtras switch to be off
 * on the command line. Exceptions are logged and give the empty string.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CommonInternetStatus;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator.Creators
{
    public class EgEntryCreator : IComponentEntryCreator
    {
        private readonly IComponentsCollector _componentsCollector;
        private readonly IArgsParserService _argsParserService;
        private readonly ICommonInternetStatus _commonInternetStatus;

        public EgEntryCreator(IComponentsCollector componentsCollector, IArgsParserService argsParserService, ICommonInternetStatus commonInternetStatus)
        {
            _componentsCollector = componentsCollector;
            _argsParserService = argsParserService;
            _commonInternetStatus = commonInternetStatus;
        }

        public async Task<string> GetComponentEntryAsync()
        {
            try
            {
                // Checked first, so without a connection the extras are never awaited.
                if (!_commonInternetStatus.IsConnected)
                {
                    return string.Empty;
                }

                // Any is true if at least one endurance gaming extra can be installed; an empty
                // extras list gives false.
                var egComponentIsInstallationPossible = (await _componentsCollector.AvailableExtras)
                    .Any(component => component is IEnduranceGamingComponent c && c.IsInstallationPossible());

                // NoExtras overrides availability. The result is a dash and a space followed by
                // the localized label.
                if (egComponentIsInstallationPossible && !_argsParserService.ParsedSwitches.NoExtras)
                {
                    return $"- {Lang.InventedName_EnduranceGamingLabel}";
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while getting component entry for Endurance Gaming.");
            }

            // Empty string means no entry, both for the negative cases and after a logged
            // exception.
            return string.Empty;
        }
    }
}
