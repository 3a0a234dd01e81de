/*
 * Declares ExistAsync, a parameterless awaitable bool query.
 */
using System.Threading.Tasks;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator.Helpers
{
    public interface IIgccNextEntryExistenceDefiner
    {
        Task<bool> ExistAsync();
    }
}
