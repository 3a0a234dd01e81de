/*
 * Handles clicks on the row named by the control-app label. Selecting it selects every row whose
 * group name equals the clicked row's; when the clicked row is in the list, the final assignment
 * only repeats it. Deselecting clears every row whose details are an EG component, then the
 * clicked row, and the other group members stay selected.
 */
using System;
using System.Linq;
using Installer.Core.Resources.Languages;
using Installer.Models.ServiceModels;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector.SpecialSelectors
{
    /// <summary>
    /// The control app heads its group: selecting it selects the group; deselecting it also
    /// deselects EG, which needs it.
    /// </summary>
    public class IgccNextSelector : ISelector
    {
        public string ComponentName => Lang.InventedName_GraphicsCommandCenterNextLabel;

        public void SelectComponents(ComponentListInfo componentListInfo)
        {
            var groupName = componentListInfo.SelectedComponent.GroupName;

            // Group names compare ordinally, so a name that differs only in case counts as another
            // group.
            foreach (var member in componentListInfo.AvailableComponents.Where(c => string.Equals(c.GroupName, groupName, StringComparison.Ordinal)))
            {
                member.IsSelected = true;
            }

            componentListInfo.SelectedComponent.IsSelected = true;
        }

        public void DeSelectComponents(ComponentListInfo componentListInfo)
        {
            foreach (var eg in componentListInfo.AvailableComponents.Where(c => c.ComponentDetails is IEnduranceGamingComponent))
            {
                eg.IsSelected = false;
            }

            componentListInfo.SelectedComponent.IsSelected = false;
        }
    }
}
