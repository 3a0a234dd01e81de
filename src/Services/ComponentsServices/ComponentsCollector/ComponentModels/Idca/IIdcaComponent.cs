using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca
{
    /// <summary>
    /// The data-collection agent extra; its class lists this interface first, as the install-order sorter matches on it.
    /// </summary>
    public interface IIdcaComponent : IExtraComponent
    {
    }
}
