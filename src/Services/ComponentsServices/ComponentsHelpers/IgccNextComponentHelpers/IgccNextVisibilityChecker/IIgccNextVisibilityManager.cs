/*
 * Declares CanBeVisibleAsync with the same awaitable signature as the visibility checker
 * interface.
 */
using System.Threading.Tasks;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker
{
    public interface IIgccNextVisibilityManager
    {
        Task<bool> CanBeVisibleAsync(string installerPath);
    }
}
