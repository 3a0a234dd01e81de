using System;
using System.IO;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.Locators.ExtrasLocator
{
    /// <summary>
    /// Looks for the "Extras" folder beside the installer's executable.
    /// </summary>
    public class ExtrasLocator : IExtrasLocator
    {
        private const string ExtrasDirectoryName = "Extras";

        public DirectoryInfo LocateExtrasDirectory()
        {
            try
            {
                // BaseDirectory is the application folder, not the working directory.
                var extrasDirectory = new DirectoryInfo(Path.Combine(AppContext.BaseDirectory, ExtrasDirectoryName));
                // A missing folder returns null, the same as a failure.
                return extrasDirectory.Exists ? extrasDirectory : null;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while locating the extras folder.");
            }

            return null;
        }
    }
}
