/*
 * A pipeline step with sequence 4 that reorders nothing and instead locks checkboxes. Components
 * that are already locked, and those whose details are the IDCA component, are left alone. When
 * offline, the IgccNext and EnduranceGaming components are locked and deselected, and every
 * remaining unselected component is locked too. The same collection instance is returned with its
 * items changed in place.
 */
using System;
using System.Collections.Generic;
using Installer.Core.Utilities.Logging;
using Installer.Models.StageHelpers;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CommonInternetStatus;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.DisplayableComponentsListCreator.DisplayableComponentsSorter.Sorters
{
    public class DisablingSorter : ISorter
    {
        private readonly ICommonInternetStatus _commonInternetStatus;

        public DisablingSorter(ICommonInternetStatus commonInternetStatus)
        {
            _commonInternetStatus = commonInternetStatus;
        }

        public int SorterSequence => 4;

        public ICollection<IDisplayableComponent> Sort(ICollection<IDisplayableComponent> displayableComponents)
        {
            try
            {
                if (displayableComponents == null)
                {
                    throw new ArgumentNullException(nameof(displayableComponents));
                }

                // Read once, so every component in this pass sees the same connection state.
                var isNetworkConnected = _commonInternetStatus.IsConnected;

                foreach (var displayableComponent in displayableComponents)
                {
                    // An already locked checkbox counts as disabled by default, so such components
                    // keep their flags untouched. IDCA components are also left alone, whatever
                    // their state.
                    if (IsDefaultDisabled(displayableComponent) || displayableComponent.ComponentDetails is IIdcaComponent)
                    {
                        continue;
                    }

                    // The or pattern applies to ComponentDetails, so this reads as offline and
                    // either of the two component types.
                    if (!isNetworkConnected && displayableComponent.ComponentDetails is IIgccNextComponent or IEnduranceGamingComponent)
                    {
                        displayableComponent.IsCheckboxBlocked = true;
                        displayableComponent.IsSelected = false;
                    }

                    // This also catches components deselected just above. For example, an online,
                    // unselected component becomes locked here.
                    if (!displayableComponent.IsSelected)
                    {
                        displayableComponent.IsCheckboxBlocked = true;
                    }
                }

                return displayableComponents;
            }
            catch (Exception e)
            {
                // Flags already set on earlier items stay set, yet the caller receives an empty
                // list.
                Logger.Exception(e, "Something went wrong while sorting components by disabling.");
            }

            return new List<IDisplayableComponent>();
        }

        private bool IsDefaultDisabled(IDisplayableComponent component)
        {
            return component.IsCheckboxBlocked;
        }
    }
}
