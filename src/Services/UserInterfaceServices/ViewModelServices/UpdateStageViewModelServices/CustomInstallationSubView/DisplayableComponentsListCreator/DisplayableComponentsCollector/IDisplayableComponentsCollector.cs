/*
 * Declares CollectAsync, a parameterless awaitable call returning a collection of
 * IDisplayableComponent from Installer.Models.StageHelpers.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Models.StageHelpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.DisplayableComponentsListCreator.DisplayableComponentsCollector
{
    public interface IDisplayableComponentsCollector
    {
        Task<ICollection<IDisplayableComponent>> CollectAsync();
    }
}
