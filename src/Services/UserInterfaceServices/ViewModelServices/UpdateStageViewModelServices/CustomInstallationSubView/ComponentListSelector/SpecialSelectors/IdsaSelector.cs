/*
 * Selecting the matching row sets only that row. Deselecting it clears every row whose details are
 * a control-app or EG component, then the clicked row, so neither dependant stays selected without
 * the assistant.
 */
using System.Linq;
using Installer.Core.Resources.Languages;
using Installer.Models.ServiceModels;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector.SpecialSelectors
{
    /// <summary>
    /// The support assistant is needed by the control app, which EG needs: deselecting it
    /// deselects both; selecting it selects only itself.
    /// </summary>
    public class IdsaSelector : ISelector
    {
        public string ComponentName => Lang.InventedName_DriverSupportAssistantLabel;

        public void SelectComponents(ComponentListInfo componentListInfo)
        {
            componentListInfo.SelectedComponent.IsSelected = true;
        }

        public void DeSelectComponents(ComponentListInfo componentListInfo)
        {
            // Rows are matched by the type of their details, not by name or group, so every
            // control-app and EG row is cleared even when it sits in another group.
            foreach (var dependant in componentListInfo.AvailableComponents.Where(c => c.ComponentDetails is IIgccNextComponent or IEnduranceGamingComponent))
            {
                dependant.IsSelected = false;
            }

            componentListInfo.SelectedComponent.IsSelected = false;
        }
    }
}
