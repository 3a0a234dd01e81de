using System;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextPathFinder;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators
{
    /// <summary>
    /// Creates a fresh control-app component for the package found by the path finder.
    /// </summary>
    public class IgccNextComponentCreator : IComponentCreator
    {
        private readonly Func<IIgccNextComponent> _componentFactory;
        private readonly IIgccNextPathFinder _pathFinder;

        public IgccNextComponentCreator(Func<IIgccNextComponent> componentFactory, IIgccNextPathFinder pathFinder)
        {
            _componentFactory = componentFactory;
            _pathFinder = pathFinder;
        }

        public IComponent CreateComponent()
        {
            try
            {
                var installerPath = _pathFinder.GetPath();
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
                Logger.Exception(e, "Something went wrong while creating the control-app component.");
            }

            return null;
        }
    }
}
