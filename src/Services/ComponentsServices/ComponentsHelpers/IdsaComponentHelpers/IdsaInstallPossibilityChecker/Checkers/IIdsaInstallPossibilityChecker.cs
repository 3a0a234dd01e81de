/*
 * Declares IsIdsaInstallationPossible, a synchronous bool check that takes an installer path.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaInstallPossibilityChecker.Checkers
{
    public interface IIdsaInstallPossibilityChecker
    {
        bool IsIdsaInstallationPossible(string installerPath);
    }
}
