/*
 * Builds the list of components offered as extras on a worker thread. The blank graphics driver
 * component comes first, then each non-null component returned by the registered creators, in the
 * order the creators are enumerated. If anything throws, the error is logged and an empty list is
 * returned instead.
 */
using Installer.Core.Models;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace Installer.Services.ComponentsServices.ComponentsCollector
{
    public class ComponentsCollector : IComponentsCollector
    {
        private readonly IEnumerable<IComponentCreator> _componentCreators;
        private readonly IGfxBlankComponent _gfxBlankComponent;

        public ComponentsCollector(
               IEnumerable<IComponentCreator> componentCreators,
               IGfxBlankComponent gfxBlankComponent
            )
        {
            _componentCreators = componentCreators;
            _gfxBlankComponent = gfxBlankComponent;
        }

        /// <summary>
        /// Each read creates a new AsyncLazy over GetAvailableExtrasAsync, so separate reads do not
        /// share one result.
        /// </summary>
        public AsyncLazy<ICollection<IComponent>> AvailableExtras => new AsyncLazy<ICollection<IComponent>>(GetAvailableExtrasAsync);

        public Task<ICollection<IComponent>> GetAvailableExtrasAsync()
        {
            return Task.Run<ICollection<IComponent>>(() =>
            {
                try
                {
                    var res = new List<IComponent> { _gfxBlankComponent.Create() };

                    foreach (var componentCreator in _componentCreators)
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
                    // A failure in any creator drops the whole partial list, including the blank
                    // graphics component, instead of returning the components built so far.
                    Logger.Exception(exc, "Something went wrong while getting pre-defined components.");
                }

                return new List<IComponent>();
            });
        }
    }
}
