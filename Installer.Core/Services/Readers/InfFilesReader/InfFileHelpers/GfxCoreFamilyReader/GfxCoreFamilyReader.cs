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
            { GfxProductFamily.Skylake, GfxCoreFamily.Gen9 },
            { GfxProductFamily.KabyLake, GfxCoreFamily.Gen9 },
            { GfxProductFamily.CoffeeLake, GfxCoreFamily.Gen9 },
            { GfxProductFamily.CometLake, GfxCoreFamily.Gen9 },
            { GfxProductFamily.IceLake, GfxCoreFamily.IceLake },
            { GfxProductFamily.TigerLake, GfxCoreFamily.Xe },
            { GfxProductFamily.RocketLake, GfxCoreFamily.Xe },
            { GfxProductFamily.AlderLake, GfxCoreFamily.Xe },
            { GfxProductFamily.RaptorLake, GfxCoreFamily.Xe },
            { GfxProductFamily.DG1, GfxCoreFamily.Xe },
            { GfxProductFamily.DG2, GfxCoreFamily.Xe_HPG },
            { GfxProductFamily.MeteorLake, GfxCoreFamily.Xe_HPG }
        };

        public GfxCoreFamily GetCoreFamily(GfxProductFamily productFamily)
        {
            return CoreFamilies.TryGetValue(productFamily, out var coreFamily) ? coreFamily : GfxCoreFamily.Unknown;
        }
    }
}
