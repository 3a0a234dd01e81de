/*
 * Works like ComponentsCollector: on a worker thread it builds the blank graphics component and
 * then adds the non-null results of the registered creators. The difference is that any creator of
 * type IdcaComponentCreator is left out. An exception is logged and yields an empty list.
 */
using Installer.Core.Models;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace Installer.Services.ComponentsServices.ComponentsCollector
{
    public class ComponentsCollectorSkippingDCA : IComponentsCollector
    {
        private readonly IEnumerable<IComponentCreator> _componentCreators;
        private readonly IGfxBlankComponent _gfxBlankComponent;

        public ComponentsCollectorSkippingDCA(
               IEnumerable<IComponentCreator> componentCreators,
               IGfxBlankComponent gfxBlankComponent
            )
        {
            _componentCreators = componentCreators;
            _gfxBlankComponent = gfxBlankComponent;
        }

        /// <summary>
        /// Each read creates a new AsyncLazy, so separate reads do not share one result.
        /// </summary>
        public AsyncLazy<ICollection<IComponent>> AvailableExtras => new AsyncLazy<ICollection<IComponent>>(GetAvailableExtrasAsync);

        public Task<ICollection<IComponent>> GetAvailableExtrasAsync()
        {
            return Task.Run<ICollection<IComponent>>(() =>
            {
                try
                {
                    var res = new List<IComponent> { _gfxBlankComponent.Create() };

                    // The "is not" pattern also excludes subclasses of IdcaComponentCreator. Where
                    // runs lazily as the loop enumerates, so the remaining creators keep their
                    // registered order.
                    foreach (var componentCreator in _componentCreators.Where(c => c is not IdcaComponentCreator))
                    {
                        var compo = componentCreator.CreateComponent();
                        if (compo != null)
                        {
                            res.Add(compo);
                        }
                    }

                    return res;
                }
                catch (Exception exc)
                {
                    Logger.Exception(exc, "Something went wrong while getting pre-defined components.");
                }

                // Reached only after an exception. The partial results, including the blank
                // graphics component, are dropped.
                return new List<IComponent>();
            });
        }
    }
}
