using System.Collections.Generic;
using Installer.Core.Models.Enums;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxCoreFamilyReader
{
    /// <summary>
    /// Fixed table from product family to architecture generation.
    /// </summary>
    public class GfxCoreFamilyReader : IGfxCoreFamilyReader
    {
        private static readonly Dictionary<GfxProductFamily, GfxCoreFamily> CoreFamilies = new Dictionary<GfxProductFamily, GfxCoreFamily>
        {
            { GfxProductFamily.IceLake, GfxCoreFamily.IceLake },
            { GfxProductFamily.Xe, GfxCoreFamily.Xe },
            { GfxProductFamily.Xe_HPG, GfxCoreFamily.Xe_HPG }
        };

        public GfxCoreFamily GetCoreFamily(GfxProductFamily productFamily)
        {
            // Any family missing from the table maps to Unknown instead of throwing.
            return CoreFamilies.TryGetValue(productFamily, out var coreFamily) ? coreFamily : GfxCoreFamily.Unknown;
        }
    }
}
