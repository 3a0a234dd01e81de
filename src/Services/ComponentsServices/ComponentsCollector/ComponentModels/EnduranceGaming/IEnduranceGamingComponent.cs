using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming
{
    /// <summary>
    /// The EG extra; its class lists this interface first, as the install-order sorter matches on it.
    /// </summary>
    public interface IEnduranceGamingComponent : IExtraComponent
    {
    }
}
