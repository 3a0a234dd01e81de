/*
 * Asks each registered entry creator in turn for its line, drops null or empty answers, and joins
 * what is left with newlines behind the driver sentence and a header. When no creator yields a
 * line, only the driver sentence is returned, with no header.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator.Creators;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator
{
    /// <summary>
    /// Builds the update stage text: the driver sentence, then one "- X" line per extra that will be
    /// installed, in the order the entry creators are registered.
    /// </summary>
    public class ComponentsDescriptionCreator : IComponentsDescriptionCreator
    {
        private readonly IEnumerable<IComponentEntryCreator> _componentEntryCreators;

        public ComponentsDescriptionCreator(IEnumerable<IComponentEntryCreator> componentEntryCreators)
        {
            _componentEntryCreators = componentEntryCreators;
        }

        public async Task<string> CreateAsync()
        {
            var entries = new List<string>();

            // One try spans the whole loop, so a creator that throws ends it and later creators
            // are skipped, but the lines gathered before it are still used.
            try
            {
                foreach (var componentEntryCreator in _componentEntryCreators)
                {
                    var entry = await componentEntryCreator.GetComponentEntryAsync().ConfigureAwait(false);

                    if (!string.IsNullOrEmpty(entry))
                    {
                        entries.Add(entry);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while creating the description of the components.");
            }

            if (entries.Count == 0)
            {
                return Lang.UpdateView_DriverDescription;
            }

            // Both inserts go to index 0, so the driver sentence ends up first and the header
            // second; with entries "- A" and "- B" the text reads driver sentence, header, "- A",
            // "- B".
            entries.Insert(0, Lang.UpdateView_ComponentsDescriptionHeader);
            entries.Insert(0, Lang.UpdateView_DriverDescription);

            return string.Join(Environment.NewLine, entries);
        }
    }
}
