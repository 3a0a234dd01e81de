/*
 * Ties the generic creator to the control app's path finder, so the component is built only when
 * its GetPath returns a package path.
 */
using System;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextPathFinder;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators
{
    public class IgccNextComponentCreator : ComponentCreator<IIgccNextComponent>
    {
        /// <summary>
        /// The finder's method is bound here and is called on each CreateComponent.
        /// </summary>
        public IgccNextComponentCreator(Func<IIgccNextComponent> componentFactory, IIgccNextPathFinder pathFinder)
            : base(componentFactory, pathFinder.GetPath)
        {
        }
    }
}
