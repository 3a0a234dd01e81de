namespace Installer.Core.Models.Enums
{
    /// <summary>
    /// Graphics architecture generations, oldest first; comparisons rely on this order.
    /// </summary>
    public enum GfxCoreFamily
    {
        Unknown = 0,
        IceLake,
        Xe,
        Xe_HPG
    }
}
