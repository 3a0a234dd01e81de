/*
 * Handles a click on a component entry in the custom-installation list. A component with a link
 * gets it opened in the browser. One without a link has its selection flipped, and the list
 * selector is then told to update. Errors, including a null list info, are logged rather than
 * thrown.
 */
using System;
using Installer.Core.Utilities.Logging;
using Installer.Models.ServiceModels;
using Installer.Models.StageHelpers;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector;
using Installer.Services.UserInterfaceServices.Helpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView
{
    public class ComponentLinkOpener : IComponentLinkOpener
    {
        private readonly IComponentListSelector _componentListSelector;
        private readonly IBrowserLinkOpener _browserLinkOpener;

        public ComponentLinkOpener(IComponentListSelector componentListSelector, IBrowserLinkOpener browserLinkOpener)
        {
            _componentListSelector = componentListSelector ?? throw new ArgumentNullException(nameof(componentListSelector));
            _browserLinkOpener = browserLinkOpener ?? throw new ArgumentNullException(nameof(browserLinkOpener));
        }

        public void OpenComponentLink(ComponentListInfo componentListInfo)
        {
            try
            {
                if (componentListInfo == null)
                {
                    // Thrown only to reach the catch below, so a null argument is logged and the
                    // call returns normally.
                    throw new ArgumentNullException(nameof(componentListInfo));
                }

                var component = componentListInfo.SelectedComponent;

                if (component == null)
                {
                    return;
                }

                var link = component.Link;

                if (!string.IsNullOrEmpty(link))
                {
                    _browserLinkOpener.OpenLinkInBrowser(link);
                }
                else
                {
                    // The flag is flipped before SwitchState so the selector works from the new
                    // value. For example, an unselected component becomes selected, and
                    // SwitchState then runs with IsSelected true.
                    component.IsSelected = !component.IsSelected;

                    _componentListSelector.SwitchState(componentListInfo);
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while opening component link.");
            }
        }
    }
}
