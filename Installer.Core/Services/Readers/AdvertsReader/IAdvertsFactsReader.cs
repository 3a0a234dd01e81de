using System.Collections.Generic;
using Installer.Core.Models;

namespace Installer.Core.Services.Readers.AdvertsReader
{
    /// <summary>
    /// Loads the advert texts once.
    /// </summary>
    public interface IAdvertsFactsReader
    {
        AsyncLazy<ICollection<AdvertFactModel>> AdvertFactModels { get; }
    }
}
