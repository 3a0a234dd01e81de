using System.IO;

namespace Installer.Core.Services.GeneralHelpers.DirectoryHelpers.DirectoryWrappers
{
    /// <summary>
    /// <see cref="Directory"/> based <see cref="IDirectoryWrappers"/>.
    /// </summary>
    public class DirectoryWrappers : IDirectoryWrappers
    {
        /// <summary>
        /// This is a pass-through. Directory exceptions, e.g. for a missing folder, reach the
        /// caller.
        /// </summary>
        public string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
        {
            return Directory.GetFiles(path, searchPattern, searchOption);
        }
    }
}
