/*
 * Declares Sort, which takes and returns an IDisplayableComponent collection. ISorter has the same
 * Sort signature plus an int SorterSequence.
 */
using System.Collections.Generic;
using Installer.Models.StageHelpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.DisplayableComponentsListCreator.DisplayableComponentsSorter
{
    public interface IDisplayableComponentsSorter
    {
        ICollection<IDisplayableComponent> Sort(ICollection<IDisplayableComponent> displayableComponents);
    }
}
