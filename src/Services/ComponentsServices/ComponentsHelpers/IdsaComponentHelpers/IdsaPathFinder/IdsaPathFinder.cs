/*
 * Locates the component's installer by searching the extras directory and every subdirectory for
 * files with a fixed name. It returns the one whose file version sorts highest. A missing extras
 * directory, no matching file or any exception gives null.
 */
using System;
using System.IO;
using System.Linq;
using Installer.Core.Services.GeneralHelpers.DirectoryHelpers.DirectoryWrappers;
using Installer.Core.Services.GeneralHelpers.FileHelpers.FileWrappers;
using Installer.Core.Services.Locators.ExtrasLocator;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaPathFinder
{
    public class IdsaPathFinder : IIdsaPathFinder
    {
        private readonly IExtrasLocator _extrasLocator;
        private readonly IDirectoryWrappers _directoryWrappers;
        private readonly IFileWrappers _fileWrappers;

        public IdsaPathFinder(IExtrasLocator extrasLocator, IDirectoryWrappers directoryWrappers,
            IFileWrappers fileWrappers)
        {
            _extrasLocator = extrasLocator;
            _directoryWrappers = directoryWrappers;
            _fileWrappers = fileWrappers;
        }

        public string GetIdsaComponentPath()
        {
            try
            {
                var extrasDirectory = _extrasLocator.LocateExtrasDirectory();

                if (extrasDirectory == null)
                {
                    return null;
                }

                // Each file's version is read once as its sort key and compared in descending
                // order using that key type's own ordering. Files with equal keys keep their
                // listing order, and an empty listing makes FirstOrDefault return null.
                return _directoryWrappers.GetFiles(extrasDirectory.FullName, Constants.IdsaFileName,
                        SearchOption.AllDirectories)
                    .OrderByDescending(n => _fileWrappers.GetFileVersion(n))
                    .FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Something went wrong while getting path to IDSA component.");
            }

            return null;
        }
    }
}
