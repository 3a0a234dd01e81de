/*
 * Decides whether the EG extra at a package path is shown.
 */
using System.Threading.Tasks;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgVisibilityChecker
{
    public interface IEgVisibilityManager
    {
        Task<bool> CanBeVisibleAsync(string installerPath);
    }
}
