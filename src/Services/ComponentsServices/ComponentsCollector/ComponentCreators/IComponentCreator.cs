using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators
{
    /// <summary>
    /// Builds one extra from the package.
    /// </summary>
    public interface IComponentCreator
    {
        /// <summary>
        /// A new component with its installer path set, or null when the package holds no such
        /// extra.
        /// </summary>
        IComponent CreateComponent();
    }
}
