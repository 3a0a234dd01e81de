/*
 * Produces the description line for the graphics command center Next on the update stage. It
 * requires an internet connection and the existence definer reporting the Next entry. That same
 * definer's result keeps IgccClassicEntryCreator from listing the classic entry. Without a
 * connection, on a negative result or after a logged exception, it returns an empty string.
 */
using System;
using System.Threading.Tasks;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CommonInternetStatus;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator.Helpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator.Creators
{
    public class IgccNextEntryCreator : IComponentEntryCreator
    {
        private readonly IIgccNextEntryExistenceDefiner _igccNextEntryExistenceDefiner;
        private readonly ICommonInternetStatus _commonInternetStatus;

        public IgccNextEntryCreator(IIgccNextEntryExistenceDefiner igccNextEntryExistenceDefiner, ICommonInternetStatus commonInternetStatus)
        {
            _igccNextEntryExistenceDefiner = igccNextEntryExistenceDefiner;
            _commonInternetStatus = commonInternetStatus;
        }

        public async Task<string> GetComponentEntryAsync()
        {
            try
            {
                // Checked before the existence definer, so no lookup runs while offline. The
                // classic creator makes no connection check, so when offline with a Next entry,
                // neither line appears.
                if (!_commonInternetStatus.IsConnected)
                {
                    return string.Empty;
                }

                var igccNextExists = await _igccNextEntryExistenceDefiner.ExistAsync()
                    .ConfigureAwait(false);

                // When this is true, IgccClassicEntryCreator returns empty for the same definer
                // result, so only this line is listed.
                if (igccNextExists)
                {
                    return $"- {Lang.InventedName_GraphicsCommandCenterNextLabel}";
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while getting component entry of the IGCC Next.");
            }

            // Empty string means no entry, covering a missing Next entry and a logged exception.
            return string.Empty;
        }
    }
}
