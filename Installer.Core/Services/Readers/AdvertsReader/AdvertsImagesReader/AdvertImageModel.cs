using System;
using System.IO;

namespace Installer.Core.Services.Readers.AdvertsReader.AdvertsImagesReader
{
    /// <summary>
    /// An advert image (a seekable stream, decoded again at each display) and the address opened when it is clicked (may be null).
    /// </summary>
    public class AdvertImageModel
    {
        public AdvertImageModel(Stream imageStream, Uri uriToClickAction)
        {
            ImageStream = imageStream;
            UriToClickAction = uriToClickAction;
        }

        public Stream ImageStream { get; }
        public Uri UriToClickAction { get; }
    }
}
