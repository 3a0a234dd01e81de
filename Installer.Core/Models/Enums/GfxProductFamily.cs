namespace Installer.Core.Models.Enums
{
    /// <summary>
    /// Graphics product families named by the display INF's model sections.
    /// </summary>
    public enum GfxProductFamily
    {
        Skylake,
        KabyLake,
        CoffeeLake,
        CometLake,
        IceLake,
        TigerLake,
        RocketLake,
        AlderLake,
        RaptorLake,
        DG1,
        DG2,
        MeteorLake
    }
}
