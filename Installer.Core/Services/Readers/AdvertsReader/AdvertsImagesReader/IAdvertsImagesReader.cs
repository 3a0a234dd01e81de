using System.Collections.Generic;
using Installer.Core.Models;

namespace Installer.Core.Services.Readers.AdvertsReader.AdvertsImagesReader
{
    /// <summary>
    /// Loads the advert images once.
    /// </summary>
    public interface IAdvertsImagesReader
    {
        AsyncLazy<ICollection<AdvertImageModel>> AdvertImageModels { get; }
    }
}
