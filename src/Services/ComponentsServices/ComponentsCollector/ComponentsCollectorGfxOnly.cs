/*
 * Supplies only the blank graphics driver component and uses no component creators.
 */
using Installer.Core.Models;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace Installer.Services.ComponentsServices.ComponentsCollector
{
    public class ComponentsCollectorGfxOnly : IComponentsCollector
    {
        private readonly IGfxBlankComponent _gfxBlankComponent;

        public ComponentsCollectorGfxOnly(IGfxBlankComponent gfxBlankComponent)
        {
            _gfxBlankComponent = gfxBlankComponent;
        }

        /// <summary>
        /// Each read creates a new AsyncLazy, so separate reads do not share one result.
        /// </summary>
        public AsyncLazy<ICollection<IComponent>> AvailableExtras => new AsyncLazy<ICollection<IComponent>>(GetAvailableExtrasAsync);

        public Task<ICollection<IComponent>> GetAvailableExtrasAsync()
        {
            // Create runs synchronously with no try/catch. An exception from it is thrown by this
            // method directly, not returned as a faulted task.
            return Task.FromResult<ICollection<IComponent>>(new List<IComponent>() { _gfxBlankComponent.Create() });
        }
    }
}
