/*
 * Returns the Idca line for the update stage's component description, or an empty string. The line
 * is returned when any available extra implementing IIdcaComponent reports that installation is
 * possible and the NoExtras switch is off. Unlike the endurance gaming and Next entries, no
 * internet check is made.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator.Creators
{
    public class IdcaEntryCreator : IComponentEntryCreator
    {
        private readonly IComponentsCollector _componentsCollector;
        private readonly IArgsParserService _argsParserService;

        public IdcaEntryCreator(IComponentsCollector componentsCollector, IArgsParserService argsParserService)
        {
            _componentsCollector = componentsCollector;
            _argsParserService = argsParserService;
        }

        public async Task<string> GetComponentEntryAsync()
        {
            try
            {
                // Matches on the interface, so any number of Idca extras works as long as one of
                // them can be installed; an empty extras list gives false.
                var idcaComponentIsInstallationPossible = (await _componentsCollector.AvailableExtras)
                    .Any(component => component is IIdcaComponent c && c.IsInstallationPossible());

                // With NoExtras set, the entry is empty even when installation is possible.
                if (idcaComponentIsInstallationPossible && !_argsParserService.ParsedSwitches.NoExtras)
                {
                    return $"- {Lang.InventedName_IntelComputingImprovementProgram}";
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while getting component entry of IDCA.");
            }

            // Empty string means no entry, both for the ordinary negative case and after a logged
            // exception.
            return string.Empty;
        }
    }
}
