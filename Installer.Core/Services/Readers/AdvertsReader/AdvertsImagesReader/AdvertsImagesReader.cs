using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.Readers.AdvertsReader.AdvertsImagesReader
{
    /// <summary>
    /// Reads every <c>Adverts/*.png</c> beside the executable, in name order; an optional <c>name.url</c> beside an image holds
    /// the address opened on click. No folder gives no images.
    /// </summary>
    public class AdvertsImagesReader : IAdvertsImagesReader
    {
        public AdvertsImagesReader()
        {
            AdvertImageModels = new AsyncLazy<ICollection<AdvertImageModel>>(ReadImagesAsync);
        }

        public AsyncLazy<ICollection<AdvertImageModel>> AdvertImageModels { get; }

        private static async Task<ICollection<AdvertImageModel>> ReadImagesAsync()
        {
            var models = new List<AdvertImageModel>();
            try
            {
                string folder = Path.Combine(AppContext.BaseDirectory, Constants.AdvertsFolderName);
                if (!Directory.Exists(folder))
                {
                    Logger.Message($"No advert images at {folder}.");
                    return models;
                }

                foreach (string imagePath in Directory.GetFiles(folder, "*.png").OrderBy(path => path, StringComparer.OrdinalIgnoreCase))
                {
                    // The whole image is kept in memory so the stream stays seekable after the file is closed.
                    byte[] bytes = await File.ReadAllBytesAsync(imagePath).ConfigureAwait(false);
                    models.Add(new AdvertImageModel(new MemoryStream(bytes), await ReadClickUriAsync(imagePath).ConfigureAwait(false)));
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while reading the advert images.");
            }

            return models;
        }

        private static async Task<Uri> ReadClickUriAsync(string imagePath)
        {
            string urlPath = Path.ChangeExtension(imagePath, ".url");
            if (!File.Exists(urlPath))
            {
                return null;
            }

            string address = (await File.ReadAllTextAsync(urlPath).ConfigureAwait(false)).Trim();
            return Uri.TryCreate(address, UriKind.Absolute, out Uri uri) ? uri : null;
        }
    }
}
