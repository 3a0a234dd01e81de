/*
 * Handles clicks on the row named by the EG label. Selecting it finds the first row whose details
 * are a control-app component and selects every row sharing that row's group name, then the
 * clicked row; with no such row only the clicked row is selected.
 */
using System;
using System.Linq;
using Installer.Core.Resources.Languages;
using Installer.Models.ServiceModels;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector.SpecialSelectors
{
    /// <summary>
    /// EG needs the control app: selecting EG also selects the control app with its group.
    /// </summary>
    public class EnduranceGamingSelector : ISelector
    {
        public string ComponentName => Lang.InventedName_EnduranceGamingLabel;

        public void SelectComponents(ComponentListInfo componentListInfo)
        {
            var igccNext = componentListInfo.AvailableComponents.FirstOrDefault(c => c.ComponentDetails is IIgccNextComponent);

            if (igccNext != null)
            {
                foreach (var member in componentListInfo.AvailableComponents.Where(c => string.Equals(c.GroupName, igccNext.GroupName, StringComparison.Ordinal)))
                {
                    member.IsSelected = true;
                }
            }

            componentListInfo.SelectedComponent.IsSelected = true;
        }

        public void DeSelectComponents(ComponentListInfo componentListInfo)
        {
            // Deselecting touches only this row, because the dependency runs from EG to the
            // control app and not the other way.
            componentListInfo.SelectedComponent.IsSelected = false;
        }
    }
}
