/*
 * Declares IsIdsaVisible, a synchronous bool test for a given installer path.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaVisibilityChecker.Checkers
{
    public interface IIdsaVisibilityChecker
    {
        bool IsIdsaVisible(string installerPath);
    }
}
