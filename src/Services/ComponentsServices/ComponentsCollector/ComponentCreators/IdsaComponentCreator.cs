/*
 * Ties the generic creator to the support assistant's path finder, so the component is built only
 * when GetIdsaComponentPath returns a path.
 */
using System;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idsa;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaPathFinder;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators
{
    public class IdsaComponentCreator : ComponentCreator<IIdsaComponent>
    {
        /// <summary>
        /// The finder's method is bound here and is called on each CreateComponent.
        /// </summary>
        public IdsaComponentCreator(Func<IIdsaComponent> componentFactory, IIdsaPathFinder pathFinder)
            : base(componentFactory, pathFinder.GetIdsaComponentPath)
        {
        }
    }
}
