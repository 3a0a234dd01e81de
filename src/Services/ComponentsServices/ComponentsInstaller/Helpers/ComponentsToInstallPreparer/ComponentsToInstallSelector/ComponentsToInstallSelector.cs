/*
 * Filters the collected components down to those to install: a component is kept only if it is
 * silently installable, marked selected, and reports that its installation is possible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer.ComponentsToInstallSelector
{
    public class ComponentsToInstallSelector : IComponentsToInstallSelector
    {
        public ICollection<IComponent> Select(ICollection<IComponent> components)
        {
            try
            {
                // Null entries fail the type test and are dropped. The && chain short-circuits, so
                // IsInstallationPossible runs only for selected silent-installable components. A
                // null list or any throw is logged and returns an empty list, so nothing is
                // installed.
                return components
                    .Where(component => component is ISilentInstallable silentInstallable && component.IsSelected
                                                                                         && silentInstallable.IsInstallationPossible())
                    .ToList();
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while selecting components to install.");
            }

            return new List<IComponent>();
        }
    }
}
