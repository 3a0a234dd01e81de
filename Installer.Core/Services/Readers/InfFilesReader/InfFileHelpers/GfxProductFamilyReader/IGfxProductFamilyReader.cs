using Installer.Core.Models;
using Installer.Core.Models.Enums;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxProductFamilyReader
{
    /// <summary>
    /// Tells the graphics product family of a display device from its display INF.
    /// </summary>
    public interface IGfxProductFamilyReader
    {
        /// <summary>
        /// Null when the bundle has no display INF or the INF does not tell the family.
        /// </summary>
        GfxProductFamily? GetProductFamily(DeviceDataBundle deviceDataBundle);
    }
}
