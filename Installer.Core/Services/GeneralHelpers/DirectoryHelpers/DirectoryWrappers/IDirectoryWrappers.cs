using System.IO;

namespace Installer.Core.Services.GeneralHelpers.DirectoryHelpers.DirectoryWrappers
{
    /// <summary>
    /// Directory calls behind an interface, so callers can be tested with fakes.
    /// </summary>
    public interface IDirectoryWrappers
    {
        string[] GetFiles(string path, string searchPattern, SearchOption searchOption);
    }
}
