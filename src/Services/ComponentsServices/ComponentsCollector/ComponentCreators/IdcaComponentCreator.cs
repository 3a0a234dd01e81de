/*
 * Ties the generic creator to the data-collection agent's path finder, so the component is built
 * only when GetIdcaComponentPath returns a path.
 */
using System;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaPathFinder;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators
{
    public class IdcaComponentCreator : ComponentCreator<IIdcaComponent>
    {
        /// <summary>
        /// The finder's method is bound here and is called on each CreateComponent.
        /// </summary>
        public IdcaComponentCreator(Func<IIdcaComponent> componentFactory, IIdcaPathFinder pathFinder)
            : base(componentFactory, pathFinder.GetIdcaComponentPath)
        {
        }
    }
}
