/*
 * Each sorter carries an int SorterSequence next to a Sort that takes and returns an
 * IDisplayableComponent collection.
 */
using System.Collections.Generic;
using Installer.Models.StageHelpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.DisplayableComponentsListCreator.DisplayableComponentsSorter.Sorters
{
    public interface ISorter
    {
        int SorterSequence { get; }

        ICollection<IDisplayableComponent> Sort(ICollection<IDisplayableComponent> displayableComponents);
    }
}
