/*
 * Builds the install list in two steps: the selector filters the given components, then the sorter
 * orders what is left.
 */
using System.Collections.Generic;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer.ComponentsToInstallSelector;
using Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer.ComponentsToInstallSorter;

namespace Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer
{
    /// <summary>
    /// Keeps the components to install, then puts them in install order.
    /// </summary>
    public class ComponentsToInstallPreparer : IComponentsToInstallPreparer
    {
        private readonly IComponentsToInstallSelector _componentsToInstallSelector;
        private readonly IComponentsToInstallSorter _componentsToInstallSorter;

        public ComponentsToInstallPreparer(
            IComponentsToInstallSelector componentsToInstallSelector,
            IComponentsToInstallSorter componentsToInstallSorter)
        {
            _componentsToInstallSelector = componentsToInstallSelector;
            _componentsToInstallSorter = componentsToInstallSorter;
        }

        public ICollection<IComponent> Prepare(ICollection<IComponent> components)
        {
            // The selector runs first, so the sorter only orders the components that were kept.
            return _componentsToInstallSorter.Sort(_componentsToInstallSelector.Select(components));
        }
    }
}
