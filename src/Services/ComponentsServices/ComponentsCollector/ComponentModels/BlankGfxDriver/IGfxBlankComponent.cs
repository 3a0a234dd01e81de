using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver
{
    /// <summary>
    /// The graphics-driver entry of the components list; it carries the driver operation's result
    /// to the finish screen and is never installed as an extra.
    /// </summary>
    public interface IGfxBlankComponent : IComponent, IResultDisplayable
    {
        /// <summary>
        /// Returns a new entry with no result.
        /// </summary>
        IGfxBlankComponent Create();
    }
}
