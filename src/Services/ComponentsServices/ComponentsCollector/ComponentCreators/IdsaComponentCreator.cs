using System;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idsa;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaPathFinder;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators
{
    /// <summary>
    /// Creates a fresh support-assistant component for the package found by the path finder.
    /// </summary>
    public class IdsaComponentCreator : IComponentCreator
    {
        private readonly Func<IIdsaComponent> _componentFactory;
        private readonly IIdsaPathFinder _pathFinder;

        public IdsaComponentCreator(Func<IIdsaComponent> componentFactory, IIdsaPathFinder pathFinder)
        {
            _componentFactory = componentFactory;
            _pathFinder = pathFinder;
        }

        public IComponent CreateComponent()
        {
            try
            {
                var installerPath = _pathFinder.GetIdsaComponentPath();
                // No package in the extras folder: the extra is not offered.
                if (installerPath == null)
                {
                    return null;
                }

                var component = _componentFactory();
                component.InstallerPath = installerPath;
                // A member of the control-app group, not its main entry.
                component.IsSubComponent = true;
                return component;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while creating the support-assistant component.");
            }

            return null;
        }
    }
}
