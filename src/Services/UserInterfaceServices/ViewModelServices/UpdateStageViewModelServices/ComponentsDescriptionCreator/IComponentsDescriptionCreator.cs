/*
 * Declares CreateAsync, a parameterless awaitable call returning the description as a string.
 */
using System.Threading.Tasks;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator
{
    public interface IComponentsDescriptionCreator
    {
        Task<string> CreateAsync();
    }
}
