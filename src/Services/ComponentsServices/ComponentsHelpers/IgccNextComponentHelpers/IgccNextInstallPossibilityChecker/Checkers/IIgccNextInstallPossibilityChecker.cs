/*
 * Declares IsPossibleAsync, which returns a Task, so the bool answer for an installer path has to
 * be awaited.
 */
using System.Threading.Tasks;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker.Checkers
{
    public interface IIgccNextInstallPossibilityChecker
    {
        Task<bool> IsPossibleAsync(string installerPath);
    }
}
