using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Utilities.Logging;
using Installer.Models.StageHelpers;
using Installer.Services.ComponentsServices.ComponentsCollector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.DisplayableComponentsListCreator.DisplayableComponentsCollector
{
    /// <summary>
    /// Wraps the available extras that may be shown in the list, in the collector's order.
    /// </summary>
    public class DisplayableComponentsCollector : IDisplayableComponentsCollector
    {
        private readonly IComponentsCollector _componentsCollector;

        public DisplayableComponentsCollector(IComponentsCollector componentsCollector)
        {
            _componentsCollector = componentsCollector;
        }

        /// <summary>
        /// Extras are kept when they say they may be shown; the driver entry has no list details
        /// and is always kept, as a selected, blocked row. A failure yields an empty list.
        /// </summary>
        public async Task<ICollection<IDisplayableComponent>> CollectAsync()
        {
            try
            {
                var components = await _componentsCollector.AvailableExtras;

                return components
                    .Where(component => component is not IUiDisplayable displayable || displayable.CanDisplayOnUi())
                    .Select(component => (IDisplayableComponent)new DisplayableComponent(component))
                    .ToList();
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while collecting displayable components.");
            }

            return new List<IDisplayableComponent>();
        }
    }
}
