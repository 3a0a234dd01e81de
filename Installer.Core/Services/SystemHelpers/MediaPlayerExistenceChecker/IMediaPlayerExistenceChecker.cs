namespace Installer.Core.Services.SystemHelpers.MediaPlayerExistenceChecker
{
    /// <summary>
    /// Tells whether the system media player the video background needs is installed.
    /// </summary>
    public interface IMediaPlayerExistenceChecker
    {
        bool MediaPlayerExists();
    }
}
