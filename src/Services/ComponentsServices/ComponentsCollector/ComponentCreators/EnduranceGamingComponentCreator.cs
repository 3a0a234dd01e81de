/*
 * Ties the generic creator to the EG path finder and factory, so an EG component exists only when
 * GetEgComponentPath returns a package path.
 */
using System;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgPathFinder;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators
{
    public class EnduranceGamingComponentCreator : ComponentCreator<IEnduranceGamingComponent>
    {
        /// <summary>
        /// The finder's method is bound here and is called again on each CreateComponent.
        /// </summary>
        public EnduranceGamingComponentCreator(Func<IEnduranceGamingComponent> componentFactory, IEgPathFinder pathFinder)
            : base(componentFactory, pathFinder.GetEgComponentPath)
        {
        }
    }
}
