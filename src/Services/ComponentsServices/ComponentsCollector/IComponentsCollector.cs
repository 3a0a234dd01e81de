using System.Collections.Generic;
using Installer.Core.Models;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector
{
    /// <summary>
    /// Gathers the components the installer offers: the blank driver entry and the extras found in
    /// the package.
    /// </summary>
    public interface IComponentsCollector
    {
        AsyncLazy<ICollection<IComponent>> AvailableExtras { get; }
    }
}
