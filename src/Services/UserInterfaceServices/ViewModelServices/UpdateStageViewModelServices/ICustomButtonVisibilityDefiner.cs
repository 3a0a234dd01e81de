/*
 * Declares IsVisible, a bool decided from an IEnumerable of IDisplayableComponent, so any sequence
 * type can be passed.
 */
using System.Collections.Generic;
using Installer.Models.StageHelpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices
{
    public interface ICustomButtonVisibilityDefiner
    {
        bool IsVisible(IEnumerable<IDisplayableComponent> displayableComponents);
    }
}
