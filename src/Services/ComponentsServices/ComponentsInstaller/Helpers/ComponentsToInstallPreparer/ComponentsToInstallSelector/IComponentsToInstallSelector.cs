/*
 * Declares Select, which takes a collection of IComponent and returns another collection of the
 * same element type. Whether that is the same instance depends on the implementation.
 */
using System.Collections.Generic;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer.ComponentsToInstallSelector
{
    public interface IComponentsToInstallSelector
    {
        ICollection<IComponent> Select(ICollection<IComponent> components);
    }
}
