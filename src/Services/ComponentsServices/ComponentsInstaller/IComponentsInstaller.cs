/*
 * Declares InstallAsync over a collection of IComponent. It returns a plain Task, so no
 * per-component result comes back through the return value.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsInstaller
{
    public interface IComponentsInstaller
    {
        Task InstallAsync(ICollection<IComponent> components);
    }
}
