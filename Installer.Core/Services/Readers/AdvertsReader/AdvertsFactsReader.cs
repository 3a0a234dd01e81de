using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.Readers.AdvertsReader
{
    /// <summary>
    /// Reads <c>Adverts/facts.txt</c> beside the executable: one fact a line, blank lines skipped.
    /// No file gives no facts.
    /// </summary>
    public class AdvertsFactsReader : IAdvertsFactsReader
    {
        private const string FactsFileName = "facts.txt";

        public AdvertsFactsReader()
        {
            AdvertFactModels = new AsyncLazy<ICollection<AdvertFactModel>>(ReadFactsAsync);
        }

        public AsyncLazy<ICollection<AdvertFactModel>> AdvertFactModels { get; }

        /// <summary>
        /// This never throws. A missing file or any failure gives an empty list.
        /// </summary>
        private static async Task<ICollection<AdvertFactModel>> ReadFactsAsync()
        {
            try
            {
                string path = Path.Combine(AppContext.BaseDirectory, Constants.AdvertsFolderName, FactsFileName);
                if (!File.Exists(path))
                {
                    Logger.Message($"No advert facts at {path}.");
                    return new List<AdvertFactModel>();
                }

                // ConfigureAwait(false) keeps the continuation off the caller's context, e.g. a UI
                // thread.
                string[] lines = await File.ReadAllLinesAsync(path).ConfigureAwait(false);
                // Lines are trimmed first, so whitespace-only lines are skipped and facts lose
                // their surrounding spaces.
                return lines.Select(line => line.Trim())
                    .Where(line => line.Length > 0)
                    .Select(line => new AdvertFactModel(line))
                    .ToList();
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while reading the advert facts.");
                return new List<AdvertFactModel>();
            }
        }
    }
}
