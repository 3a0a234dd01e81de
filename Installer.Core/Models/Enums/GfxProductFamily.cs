namespace Installer.Core.Models.Enums
{
    /// <summary>
    /// Graphics product families, named after the generation they belong to; a display INF's install section
    /// name contains one of these names.
    /// </summary>
    public enum GfxProductFamily
    {
        IceLake,
        Xe,
        Xe_HPG
    }
}
