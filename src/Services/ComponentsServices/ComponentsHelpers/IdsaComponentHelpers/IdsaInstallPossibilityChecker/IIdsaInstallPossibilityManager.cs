/*
 * Declares the same synchronous IsIdsaInstallationPossible signature as the checker interface.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaInstallPossibilityChecker
{
    public interface IIdsaInstallPossibilityManager
    {
        bool IsIdsaInstallationPossible(string installerPath);
    }
}
