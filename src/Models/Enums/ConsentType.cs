namespace Installer.Models.Enums
{
    /// <summary>
    /// Kind of consent the consent stage asks for.
    /// </summary>
    public enum ConsentType
    {
        Idca
    }
}
