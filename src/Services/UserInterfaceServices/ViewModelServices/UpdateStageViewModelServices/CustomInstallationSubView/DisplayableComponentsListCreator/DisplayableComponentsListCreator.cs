/*
 * Builds the list shown in the custom-installation view by collecting the displayable components
 * asynchronously and then passing them through the sorter. A failure at either step is logged and
 * replaced by an empty list, so callers get an empty collection instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Utilities.Logging;
using Installer.Models.StageHelpers;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.DisplayableComponentsListCreator.DisplayableComponentsCollector;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.DisplayableComponentsListCreator.DisplayableComponentsSorter;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.DisplayableComponentsListCreator
{
    public class DisplayableComponentsListCreator : IDisplayableComponentsListCreator
    {
        private readonly IDisplayableComponentsCollector _displayableComponentsCollector;
        private readonly IDisplayableComponentsSorter _displayableComponentsSorter;

        public DisplayableComponentsListCreator(IDisplayableComponentsCollector displayableComponentsCollector, IDisplayableComponentsSorter displayableComponentsSorter)
        {
            _displayableComponentsCollector = displayableComponentsCollector;
            _displayableComponentsSorter = displayableComponentsSorter;
        }

        public async Task<System.Collections.Generic.ICollection<IDisplayableComponent>> CreateAsync()
        {
            try
            {
                // ConfigureAwait(false) lets the sort continue without the captured
                // synchronization context, so it may run off the UI thread.
                var displayableComponents = await _displayableComponentsCollector.CollectAsync().ConfigureAwait(false);
                // The sorter handles its own failures by returning an empty list, so an empty
                // result can come from either step.
                return _displayableComponentsSorter.Sort(displayableComponents);
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while creating list of the displayable components.");
            }

            return new List<IDisplayableComponent>();
        }
    }
}
