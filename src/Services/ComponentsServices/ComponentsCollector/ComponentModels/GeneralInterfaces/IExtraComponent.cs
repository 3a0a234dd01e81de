namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces
{
    /// <summary>
    /// An optional extra: listed, versioned, installed silently and reported on the finish screen.
    /// </summary>
    public interface IExtraComponent : IComponent, ISilentInstallable, IVersionable, IResultDisplayable, IUiDisplayable
    {
    }
}
