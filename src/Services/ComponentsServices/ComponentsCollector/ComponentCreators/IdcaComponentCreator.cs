using System;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaPathFinder;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators
{
    /// <summary>
    /// Creates a fresh data-collection agent component for the package found by the path finder.
    /// </summary>
    public class IdcaComponentCreator : IComponentCreator
    {
        private readonly Func<IIdcaComponent> _componentFactory;
        private readonly IIdcaPathFinder _pathFinder;

        public IdcaComponentCreator(Func<IIdcaComponent> componentFactory, IIdcaPathFinder pathFinder)
        {
            _componentFactory = componentFactory;
            _pathFinder = pathFinder;
        }

        public IComponent CreateComponent()
        {
            try
            {
                var installerPath = _pathFinder.GetIdcaComponentPath();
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
                Logger.Exception(e, "Something went wrong while creating the data-collection agent component.");
            }

            return null;
        }
    }
}
