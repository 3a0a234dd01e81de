/*
 * Asks whether the EG package at the given path can be installed.
 */
using System.Threading.Tasks;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker
{
    public interface IEgInstallPossibilityManager
    {
        Task<bool> IsPossibleAsync(string installerPath);
    }
}
