/*
 * Decides whether the classic graphics command center is listed in the update stage description.
 * GetMatchingDisplayInfFilesAsync gathers the display INF files the installer matched for
 * supported display and audio bundles. The classic entry is produced when at least one of those
 * files is not a legacy INF and the existence definer does not report the Next entry. The classic
 * entry is therefore withheld whenever the Next entry is reported. Exceptions, including those
 * from the helper, are logged and give an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Core.Utilities.Logging;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator.Helpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator.Creators
{
    public class IgccClassicEntryCreator : IComponentEntryCreator
    {
        private readonly IDeviceBundleCollector _deviceBundleCollector;
        private readonly IIgccNextEntryExistenceDefiner _igccNextEntryExistenceDefiner;

        public IgccClassicEntryCreator(IDeviceBundleCollector deviceBundleCollector, IIgccNextEntryExistenceDefiner igccNextEntryExistenceDefiner)
        {
            _deviceBundleCollector = deviceBundleCollector;
            _igccNextEntryExistenceDefiner = igccNextEntryExistenceDefiner;
        }

        public async Task<string> GetComponentEntryAsync()
        {
            try
            {
                // Both awaits run in sequence, and the existence check runs even when the INF list
                // alone would already rule the entry out.
                var displayInfFiles = await GetMatchingDisplayInfFilesAsync()
                    .ConfigureAwait(false);

                var igccNextExist = await _igccNextEntryExistenceDefiner.ExistAsync()
                    .ConfigureAwait(false);

                // For example, one legacy and one non-legacy matched INF with no Next entry gives
                // true. Only legacy INFs, no matched INFs, or an existing Next entry give false.
                var needsInstallIgccClassic = displayInfFiles.Any(inf => !inf.IsLegacyInfFile()) &&
                                              !igccNextExist;

                if (needsInstallIgccClassic)
                {
                    return $"- {Lang.InventedName_GraphicsCommandCenterClassicLabel}";
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while getting component entry of the IGCC Classic.");
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads only MatchingInstallerInf, unlike CoreFamilyDefiner, which also accepts the INF a
        /// device uses. Bundles whose match is not a DisplayInfFile are skipped.
        /// </summary>
        private async Task<ICollection<DisplayInfFile>> GetMatchingDisplayInfFilesAsync()
        {
            var displayInfFiles = new List<DisplayInfFile>();

            // This collector property differs from the one CoreFamilyDefiner awaits, so the two
            // classes can see different bundle sets.
            var supportedBundles = await _deviceBundleCollector.DisplayAndAudioDevicesSupportedByInstaller;

            foreach (var bundle in supportedBundles)
            {
                if (bundle.MatchingInstallerInf is DisplayInfFile displayInfFile)
                {
                    displayInfFiles.Add(displayInfFile);
                }
            }

            return displayInfFiles;
        }
    }
}
