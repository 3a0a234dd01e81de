using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext
{
    /// <summary>
    /// The control-app extra; its class lists this interface first, as the install-order sorter matches on it.
    /// </summary>
    public interface IIgccNextComponent : IExtraComponent
    {
    }
}
