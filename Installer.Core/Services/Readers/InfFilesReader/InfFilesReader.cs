/*
 * Lists every *.inf below the package's Drivers folder, hands each to the parser with no published
 * name, and keeps the non-null results. The list is built once through a Lazy and reused by every
 * later call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Installer.Core.Services.GeneralHelpers.DirectoryHelpers.DirectoryWrappers;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.Readers.InfFilesReader
{
    /// <summary>
    /// Parses the INFs below the "Drivers" folder beside the executable (all subfolders) on the first call and keeps
    /// them, since the package does not change while the installer runs.
    /// </summary>
    public class InfFilesReader : IInfFilesReader
    {
        private readonly IDirectoryWrappers _directoryWrappers;
        private readonly IInfFileParser _infFileParser;
        private readonly Lazy<ICollection<IInfFile>> _packageInfFiles;

        public InfFilesReader(IDirectoryWrappers directoryWrappers, IInfFileParser infFileParser)
        {
            _directoryWrappers = directoryWrappers;
            _infFileParser = infFileParser;
            // A Lazy built from a delegate is thread-safe by default, so concurrent first callers
            // share one parse. Because ReadPackageInfFiles catches its exceptions, an empty list
            // from a failure is cached as well.
            _packageInfFiles = new Lazy<ICollection<IInfFile>>(ReadPackageInfFiles);
        }

        public ICollection<IInfFile> GetPackageInfFiles()
        {
            return _packageInfFiles.Value;
        }

        private ICollection<IInfFile> ReadPackageInfFiles()
        {
            try
            {
                // AppContext.BaseDirectory is the executable's folder, so the path does not depend
                // on the current directory.
                var driversDirectory = Path.Combine(AppContext.BaseDirectory, "Drivers");

                if (!Directory.Exists(driversDirectory))
                {
                    Logger.Warning("The installer package has no drivers folder.");
                    return new List<IInfFile>();
                }

                // INFs the parser fails on come back as null and are dropped rather than failing
                // the whole list.
                return _directoryWrappers.GetFiles(driversDirectory, "*.inf", SearchOption.AllDirectories)
                    .Select(path => _infFileParser.Parse(path, null))
                    .Where(inf => inf != null)
                    .ToList();
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while reading the INF files of the installer package.");
            }

            return new List<IInfFile>();
        }
    }
}
