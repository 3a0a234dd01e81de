/*
 * Spreads a checkbox change through a component group. Selecting the group's main component
 * selects every other member, and deselecting an ordinary member also deselects the main
 * component. The error flag on the Obsolete attribute makes any reference to this class a
 * compile-time error.
 */
using System;
using System.Linq;
using Installer.Models.ServiceModels;
using Installer.Models.StageHelpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView
{
    [Obsolete("This class should not be used anymore!", true)]
    public class ComponentListCheckboxSelector : IComponentListCheckboxSelector
    {
        public void SwitchCheckBoxStateFromTextBlock(ComponentListInfo componentListInfo)
        {
            if (componentListInfo?.SelectedComponent == null)
            {
                return;
            }

            if (componentListInfo.SelectedComponent.IsSelected)
            {
                // Unlike SwitchCheckBoxState, the current flag is treated as the state to leave: a
                // selected component is deselected, and an unselected one is selected.
                DeSelectComponentsOfGroup(componentListInfo);
            }
            else
            {
                SelectComponentsOfGroup(componentListInfo);
            }
        }

        public void SwitchCheckBoxState(ComponentListInfo componentListInfo)
        {
            if (componentListInfo?.SelectedComponent == null)
            {
                return;
            }

            if (componentListInfo.SelectedComponent.IsSelected)
            {
                // Here the flag is taken as the state already chosen, and the group is brought in
                // line with it.
                SelectComponentsOfGroup(componentListInfo);
            }
            else
            {
                DeSelectComponentsOfGroup(componentListInfo);
            }
        }

        private static void SelectComponentsOfGroup(ComponentListInfo componentListInfo)
        {
            if (componentListInfo.SelectedComponent == null)
            {
                return;
            }

            var currentGroupName = componentListInfo.SelectedComponent.GroupName;
            var mainComponentOfGroup = componentListInfo.GetMainComponentOfGroup();
            // Members of the same group, compared ordinally, excluding any entry whose name equals
            // the group name.
            var componentsOfGroup = componentListInfo.AvailableComponents.Where(com => com.GroupName.Equals(currentGroupName, StringComparison.Ordinal) && com.GroupName != com.Name).ToList();

            // Only a click on the main component cascades; selecting an ordinary member selects
            // just that member.
            if (ReferenceEquals(mainComponentOfGroup, componentListInfo.SelectedComponent))
            {
                componentsOfGroup.ForEach(com =>
                {
                    com.IsSelected = true;
                });
            }

            componentListInfo.SelectedComponent.IsSelected = true;
        }

        private static void DeSelectComponentsOfGroup(ComponentListInfo componentListInfo)
        {
            if (componentListInfo.SelectedComponent != null)
            {
                var mainComponentOfGroup = componentListInfo.GetMainComponentOfGroup();

                // Deselecting an ordinary member also clears the main component. Deselecting the
                // main component leaves the other members as they are.
                if (!ReferenceEquals(mainComponentOfGroup, componentListInfo.SelectedComponent) && mainComponentOfGroup != null)
                {
                    mainComponentOfGroup.IsSelected = false;
                }

                componentListInfo.SelectedComponent.IsSelected = false;
            }
        }
    }
}
