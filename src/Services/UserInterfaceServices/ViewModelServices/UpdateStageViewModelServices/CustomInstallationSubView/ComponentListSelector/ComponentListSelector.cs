using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Utilities.Logging;
using Installer.Models.ServiceModels;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector.SpecialSelectors;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector
{
    /// <summary>
    /// Applies a click in the extras list. A special selector named after the clicked component
    /// handles it; otherwise the group rule: the group's main entry (Name == GroupName) selects
    /// the whole group, and deselecting a member deselects the main entry.
    /// </summary>
    public class ComponentListSelector : IComponentListSelector
    {
        private readonly IEnumerable<ISelector> _selectors;

        public ComponentListSelector(IEnumerable<ISelector> selectors)
        {
            _selectors = selectors;
        }

        /// <summary>
        /// The checkbox has already flipped, so IsSelected is the new state.
        /// </summary>
        public void SwitchState(ComponentListInfo componentListInfo)
        {
            try
            {
                if (componentListInfo?.SelectedComponent == null)
                {
                    return;
                }

                ApplyState(componentListInfo, componentListInfo.SelectedComponent.IsSelected);
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while switching the state of a component.");
            }
        }

        /// <summary>
        /// The label was clicked and the checkbox has not flipped, so the state is inverted; a
        /// blocked checkbox stays as it is.
        /// </summary>
        public void SwitchStateFromTextBlock(ComponentListInfo componentListInfo)
        {
            try
            {
                if (componentListInfo?.SelectedComponent == null || componentListInfo.SelectedComponent.IsCheckboxBlocked)
                {
                    return;
                }

                ApplyState(componentListInfo, !componentListInfo.SelectedComponent.IsSelected);
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while switching the state of a component from its label.");
            }
        }

        private void ApplyState(ComponentListInfo componentListInfo, bool select)
        {
            var specialSelector = _selectors.FirstOrDefault(s => string.Equals(s.ComponentName, componentListInfo.SelectedComponent.Name, StringComparison.Ordinal));

            if (select)
            {
                if (specialSelector != null)
                {
                    specialSelector.SelectComponents(componentListInfo);
                }
                else
                {
                    SelectComponentsOfGroup(componentListInfo);
                }
            }
            else
            {
                if (specialSelector != null)
                {
                    specialSelector.DeSelectComponents(componentListInfo);
                }
                else
                {
                    DeSelectComponentsOfGroup(componentListInfo);
                }
            }
        }

        private static void SelectComponentsOfGroup(ComponentListInfo componentListInfo)
        {
            var selectedComponent = componentListInfo.SelectedComponent;

            // Selecting the main entry selects its members; selecting a member selects only it.
            if (ReferenceEquals(componentListInfo.GetMainComponentOfGroup(), selectedComponent))
            {
                foreach (var member in componentListInfo.AvailableComponents.Where(c => string.Equals(c.GroupName, selectedComponent.GroupName, StringComparison.Ordinal)))
                {
                    member.IsSelected = true;
                }
            }

            selectedComponent.IsSelected = true;
        }

        private static void DeSelectComponentsOfGroup(ComponentListInfo componentListInfo)
        {
            var mainComponentOfGroup = componentListInfo.GetMainComponentOfGroup();

            // The main entry needs its members; deselecting the main entry leaves the members.
            if (mainComponentOfGroup != null && !ReferenceEquals(mainComponentOfGroup, componentListInfo.SelectedComponent))
            {
                mainComponentOfGroup.IsSelected = false;
            }

            componentListInfo.SelectedComponent.IsSelected = false;
        }
    }
}
