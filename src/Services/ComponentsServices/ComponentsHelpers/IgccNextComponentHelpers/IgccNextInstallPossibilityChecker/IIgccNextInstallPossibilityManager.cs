/*
 * Declares the same awaitable IsPossibleAsync(installerPath) signature as the checker interface,
 * yielding a bool.
 */
using System.Threading.Tasks;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker
{
    public interface IIgccNextInstallPossibilityManager
    {
        Task<bool> IsPossibleAsync(string installerPath);
    }
}
