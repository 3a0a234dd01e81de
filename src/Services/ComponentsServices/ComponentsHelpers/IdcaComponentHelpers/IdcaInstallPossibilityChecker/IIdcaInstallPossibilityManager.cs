/*
 * Declares the same IsPossible(installerPath) bool signature as the checker interface.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstallPossibilityChecker
{
    public interface IIdcaInstallPossibilityManager
    {
        bool IsPossible(string installerPath);
    }
}
