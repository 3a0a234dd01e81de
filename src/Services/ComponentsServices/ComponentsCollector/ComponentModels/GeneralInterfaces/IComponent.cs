namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces
{
    /// <summary>
    /// An entry of the extras list: the blank driver entry or an optional extra.
    /// </summary>
    public interface IComponent
    {
        string Name { get; }

        /// <summary>
        /// Whether the user wants it; only selected components are installed.
        /// </summary>
        bool IsSelected { get; set; }
    }
}
