/*
 * Declares Prepare, which maps one IComponent collection to another. The sibling selector and
 * sorter interfaces have this same collection-in, collection-out shape.
 */
using System.Collections.Generic;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer
{
    public interface IComponentsToInstallPreparer
    {
        ICollection<IComponent> Prepare(ICollection<IComponent> components);
    }
}
