using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Models.StageHelpers;

namespace Installer.Models.ServiceModels
{
    /// <summary>
    /// The update stage's whole component list with the entry the user clicked, so a service can
    /// act on the other entries of its group too.
    /// </summary>
    public class ComponentListInfo
    {
        public ComponentListInfo(ICollection<IDisplayableComponent> availableComponents, IDisplayableComponent selectedComponent)
        {
            AvailableComponents = availableComponents;
            SelectedComponent = selectedComponent;
        }

        public ICollection<IDisplayableComponent> AvailableComponents { get; }

        public IDisplayableComponent SelectedComponent { get; }

        /// <summary>
        /// The entry that heads the selected entry's group: the one whose name is the group name; null if none.
        /// </summary>
        public IDisplayableComponent GetMainComponentOfGroup()
        {
            if (SelectedComponent == null)
            {
                return null;
            }

            return AvailableComponents.FirstOrDefault(c => string.Equals(c.Name, SelectedComponent.GroupName, StringComparison.Ordinal));
        }
    }
}
