using System;
using System.IO;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.SystemHelpers.MediaPlayerExistenceChecker
{
    /// <summary>
    /// Video playback in WPF needs the system media player library (wmp.dll), which editions without media
    /// features lack.
    /// </summary>
    public class MediaPlayerExistenceChecker : IMediaPlayerExistenceChecker
    {
        private const string MediaPlayerLibraryName = "wmp.dll";

        public bool MediaPlayerExists()
        {
            try
            {
                return File.Exists(Path.Combine(Environment.SystemDirectory, MediaPlayerLibraryName));
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while checking if the media player exists.");
            }

            return false;
        }
    }
}
