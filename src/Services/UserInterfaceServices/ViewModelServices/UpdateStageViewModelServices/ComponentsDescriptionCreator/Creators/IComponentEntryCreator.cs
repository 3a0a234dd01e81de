/*
 * Declares GetComponentEntryAsync, a parameterless awaitable call returning one entry string.
 */
using System.Threading.Tasks;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator.Creators
{
    public interface IComponentEntryCreator
    {
        Task<string> GetComponentEntryAsync();
    }
}
