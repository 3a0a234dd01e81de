using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader
{
    /// <summary>
    /// Turns an INF file into an <see cref="IInfFile"/>.
    /// </summary>
    public interface IInfFileParser
    {
        /// <summary>
        /// A <see cref="DisplayInfFile"/> for the Display class, an <see cref="InfFile"/> otherwise; null if the file
        /// cannot be read.
        /// </summary>
        /// <param name="publishedName">Driver store name (oemNN.inf) of an INF in use; null for a package INF.</param>
        IInfFile Parse(string fullPath, string publishedName);
    }
}
