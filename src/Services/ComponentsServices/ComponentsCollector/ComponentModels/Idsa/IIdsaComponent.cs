using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idsa
{
    /// <summary>
    /// The support-assistant extra; its class lists this interface first, as the install-order sorter matches on it.
    /// </summary>
    public interface IIdsaComponent : IExtraComponent
    {
    }
}
