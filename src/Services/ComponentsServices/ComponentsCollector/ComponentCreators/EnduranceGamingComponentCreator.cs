using System;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgPathFinder;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators
{
    /// <summary>
    /// Creates a fresh EG component for the package found by the path finder.
    /// </summary>
    public class EnduranceGamingComponentCreator : IComponentCreator
    {
        private readonly Func<IEnduranceGamingComponent> _componentFactory;
        private readonly IEgPathFinder _pathFinder;

        public EnduranceGamingComponentCreator(Func<IEnduranceGamingComponent> componentFactory, IEgPathFinder pathFinder)
        {
            _componentFactory = componentFactory;
            _pathFinder = pathFinder;
        }

        public IComponent CreateComponent()
        {
            try
            {
                var installerPath = _pathFinder.GetEgComponentPath();
                // No package in the extras folder: the extra is not offered.
                if (installerPath == null)
                {
                    return null;
                }

                var component = _componentFactory();
                component.InstallerPath = installerPath;
                return component;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while creating the EG component.");
            }

            return null;
        }
    }
}
