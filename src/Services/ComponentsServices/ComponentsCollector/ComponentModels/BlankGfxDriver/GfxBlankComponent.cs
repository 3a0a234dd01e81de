using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver
{
    /// <summary>
    /// Placeholder for the driver itself: always selected, and not silent-installable, because the
    /// driver is installed by the behaviour executor.
    /// </summary>
    public class GfxBlankComponent : IGfxBlankComponent
    {
        public string Name => Lang.InventedName_GraphicsDriverLabel;
        public bool IsSelected { get; set; } = true;
        public IOperationResult ComponentResult { get; set; }

        public IGfxBlankComponent Create()
        {
            return new GfxBlankComponent();
        }
    }
}
