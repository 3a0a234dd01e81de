/*
 * Runs every registered sorter over the component collection as a pipeline, in ascending
 * SorterSequence order. Each sorter receives the previous sorter's result. With no sorters, the
 * input comes back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Utilities.Logging;
using Installer.Models.StageHelpers;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.DisplayableComponentsListCreator.DisplayableComponentsSorter.Sorters;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.DisplayableComponentsListCreator.DisplayableComponentsSorter
{
    public class DisplayableComponentsSorter : IDisplayableComponentsSorter
    {
        private readonly IEnumerable<ISorter> _componentSorters;

        public DisplayableComponentsSorter(IEnumerable<ISorter> componentSorters)
        {
            _componentSorters = componentSorters;
        }

        public ICollection<IDisplayableComponent> Sort(ICollection<IDisplayableComponent> displayableComponents)
        {
            try
            {
                // OrderBy is stable, so sorters that share a sequence number keep their
                // enumeration order.
                foreach (var sorter in _componentSorters.OrderBy(t => t.SorterSequence))
                {
                    displayableComponents = sorter.Sort(displayableComponents);
                }

                return displayableComponents;
            }
            catch (Exception e)
            {
                // Any failure discards the partial result; the caller gets a new empty list rather
                // than the input.
                Logger.Exception(e, "Something went wrong while sorting displayable components.");
            }

            return new System.Collections.Generic.List<IDisplayableComponent>();
        }
    }
}
