/*
 * Returns the Idsa line for the update stage's component description, or an empty string. The line
 * is returned when any available extra implementing IIdsaComponent reports that installation is
 * possible and the NoExtras switch is off. No internet check is made here.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idsa;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator.Creators
{
    public class IdsaEntryCreator : IComponentEntryCreator
    {
        private readonly IComponentsCollector _componentsCollector;
        private readonly IArgsParserService _argsParserService;

        public IdsaEntryCreator(IComponentsCollector componentsCollector, IArgsParserService argsParserService)
        {
            _componentsCollector = componentsCollector;
            _argsParserService = argsParserService;
        }

        public async Task<string> GetComponentEntryAsync()
        {
            try
            {
                // True when at least one Idsa extra can be installed. Extras that do not implement
                // IIdsaComponent are ignored, and an empty list gives false.
                var idsaComponentIsInstallationPossible = (await _componentsCollector.AvailableExtras)
                    .Any(component => component is IIdsaComponent c && c.IsInstallationPossible());

                // With NoExtras set, the entry is empty even when installation is possible.
                if (idsaComponentIsInstallationPossible && !_argsParserService.ParsedSwitches.NoExtras)
                {
                    return $"- {Lang.InventedName_DriverSupportAssistantLabel}";
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while getting component entry of IDSA.");
            }

            // Empty string means no entry, both for the ordinary negative case and after a logged
            // exception.
            return string.Empty;
        }
    }
}
