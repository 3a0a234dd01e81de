namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Helpers
{
    public interface IFileSignatureVerifier
    {
        /// <summary>
        /// True when the file carries a valid Authenticode signature (a catalog file is checked the same way).
        /// </summary>
        bool IsSigned(string filePath);
    }
}
