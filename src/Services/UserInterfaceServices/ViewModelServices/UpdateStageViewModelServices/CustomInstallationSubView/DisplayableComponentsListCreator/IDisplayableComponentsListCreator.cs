/*
 * Declares CreateAsync, a parameterless awaitable call yielding an IDisplayableComponent
 * collection, the same element type the collector and sorter handle.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Models.StageHelpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.DisplayableComponentsListCreator
{
    public interface IDisplayableComponentsListCreator
    {
        Task<ICollection<IDisplayableComponent>> CreateAsync();
    }
}
