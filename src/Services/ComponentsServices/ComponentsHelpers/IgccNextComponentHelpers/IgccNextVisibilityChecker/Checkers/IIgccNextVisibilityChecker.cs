/*
 * Declares CanBeVisibleAsync, an awaitable bool test for a given installer path.
 */
using System.Threading.Tasks;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker.Checkers
{
    public interface IIgccNextVisibilityChecker
    {
        Task<bool> CanBeVisibleAsync(string installerPath);
    }
}
