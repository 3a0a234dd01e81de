/*
 * Declares Select, which maps a collection of IDisplayableComponent to a BaseViewModel.
 */
using System.Collections.Generic;
using Installer.Models.StageHelpers;
using Installer.ViewModels;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices
{
    public interface IViewOnInstallStartSelector
    {
        BaseViewModel Select(ICollection<IDisplayableComponent> displayableComponents);
    }
}
