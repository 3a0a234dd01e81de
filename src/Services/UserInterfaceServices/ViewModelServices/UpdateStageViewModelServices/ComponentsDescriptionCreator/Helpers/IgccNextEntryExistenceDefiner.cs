using System;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator.Helpers
{
    /// <summary>
    /// Tells whether the control app (Next) will be installed, which also rules out the classic
    /// control panel entry.
    /// </summary>
    public class IgccNextEntryExistenceDefiner : IIgccNextEntryExistenceDefiner
    {
        private readonly IComponentsCollector _componentsCollector;
        private readonly IArgsParserService _argsParserService;

        public IgccNextEntryExistenceDefiner(IComponentsCollector componentsCollector, IArgsParserService argsParserService)
        {
            _componentsCollector = componentsCollector;
            _argsParserService = argsParserService;
        }

        /// <summary>
        /// True when extras are allowed and an installable control-app component is available.
        /// </summary>
        public async Task<bool> ExistAsync()
        {
            try
            {
                if (_argsParserService.ParsedSwitches.NoExtras)
                {
                    return false;
                }

                return (await _componentsCollector.AvailableExtras)
                    .Any(component => component is IIgccNextComponent c && c.IsInstallationPossible());
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while defining whether the control-app entry exists.");
            }

            return false;
        }
    }
}
