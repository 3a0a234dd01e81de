using System.Collections.Generic;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer.ComponentsToInstallSorter
{
    /// <summary>
    /// Sorts the collection in desired order, so the components are installed in the right order
    /// </summary>
    public interface IComponentsToInstallSorter
    {
        /// <summary>
        /// Order of the returned collection is the install order.
        /// </summary>
        ICollection<IComponent> Sort(ICollection<IComponent> components);
    }
}
