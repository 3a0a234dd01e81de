namespace Installer.Core
{
    /// <summary>
    /// Constants of the core library (the app's own constants live in Installer.Constants).
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Compared with Path.GetExtension whatever the letter case.
        /// </summary>
        public static string MsiExtension => ".msi";

        /// <summary>
        /// Folder beside the executable that holds the adverts shown during installation.
        /// </summary>
        public static string AdvertsFolderName => "Adverts";
    }
}
