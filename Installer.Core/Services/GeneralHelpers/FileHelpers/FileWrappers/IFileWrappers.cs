using System;

namespace Installer.Core.Services.GeneralHelpers.FileHelpers.FileWrappers
{
    /// <summary>
    /// File calls behind an interface, so callers can be tested with fakes.
    /// </summary>
    public interface IFileWrappers
    {
        /// <summary>
        /// File version from the file's version resource; null when it has none or cannot be read.
        /// </summary>
        Version GetFileVersion(string path);
    }
}
