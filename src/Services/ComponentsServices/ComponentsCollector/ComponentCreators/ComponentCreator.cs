/*
 * Builds one optional extra from two delegates: a path lookup and a factory. CreateComponent asks
 * for the package path first and builds a component only when a path comes back, then stores that
 * path in InstallerPath. An exception from either delegate is logged and gives null, the same
 * result as a missing package, so callers handle both cases alike.
 */
using System;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators
{
    /// <summary>
    /// Creates a fresh component of one extra for the package its path finder found.
    /// </summary>
    public abstract class ComponentCreator<TComponent> : IComponentCreator
        where TComponent : ISilentInstallable
    {
        private readonly Func<TComponent> _componentFactory;
        private readonly Func<string> _getInstallerPath;

        protected ComponentCreator(Func<TComponent> componentFactory, Func<string> getInstallerPath)
        {
            _componentFactory = componentFactory;
            _getInstallerPath = getInstallerPath;
        }

        public IComponent CreateComponent()
        {
            try
            {
                var installerPath = _getInstallerPath();
                // No package in the extras folder: the extra is not offered.
                if (installerPath == null)
                {
                    return null;
                }

                // The factory runs only after the path check, so no component object is built for
                // an absent package.
                var component = _componentFactory();
                component.InstallerPath = installerPath;
                return component;
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while creating the {typeof(TComponent).Name} component.");
            }

            return null;
        }
    }
}
