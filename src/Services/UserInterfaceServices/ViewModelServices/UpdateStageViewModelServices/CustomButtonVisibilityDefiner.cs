/*
 * Decides whether the custom button is shown: it is visible when at least one displayable
 * component's details support silent installation and the no-extras command-line switch is off.
 * Any exception, such as one from a null collection, is logged and answered with hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;
using Installer.Models.StageHelpers;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices
{
    public class CustomButtonVisibilityDefiner : ICustomButtonVisibilityDefiner
    {
        private readonly IArgsParserService _argsParserService;

        public CustomButtonVisibilityDefiner(IArgsParserService argsParserService)
        {
            _argsParserService = argsParserService;
        }

        public bool IsVisible(IEnumerable<IDisplayableComponent> displayableComponents)
        {
            try
            {
                // An empty collection yields false. With NoExtras set, the predicate is false for
                // every component, so the button stays hidden whatever the components are.
                return displayableComponents.Any(component => component.ComponentDetails is ISilentInstallable && !_argsParserService.ParsedSwitches.NoExtras);
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while defining visibility of the custom button.");
            }

            return false;
        }
    }
}
