using System;
using System.Diagnostics;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.GeneralHelpers.FileHelpers.FileWrappers
{
    /// <summary>
    /// <see cref="FileVersionInfo"/> based <see cref="IFileWrappers"/>.
    /// </summary>
    public class FileWrappers : IFileWrappers
    {
        /// <summary>
        /// Returns null when there is no version resource or on any logged failure.
        /// </summary>
        public Version GetFileVersion(string path)
        {
            try
            {
                var versionInfo = FileVersionInfo.GetVersionInfo(path);

                return versionInfo.FileVersion == null
                    ? null
                    : new Version(versionInfo.FileMajorPart, versionInfo.FileMinorPart, versionInfo.FileBuildPart, versionInfo.FilePrivatePart);
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while reading the file version of \"{path}\".");
            }

            return null;
        }
    }
}
