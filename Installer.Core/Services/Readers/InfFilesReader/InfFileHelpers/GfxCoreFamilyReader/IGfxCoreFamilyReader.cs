using Installer.Core.Models.Enums;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxCoreFamilyReader
{
    /// <summary>
    /// Maps a graphics product family to its architecture generation.
    /// </summary>
    public interface IGfxCoreFamilyReader
    {
        /// <summary>
        /// <see cref="GfxCoreFamily.Unknown"/> for a family missing from the table.
        /// </summary>
        GfxCoreFamily GetCoreFamily(GfxProductFamily productFamily);
    }
}
