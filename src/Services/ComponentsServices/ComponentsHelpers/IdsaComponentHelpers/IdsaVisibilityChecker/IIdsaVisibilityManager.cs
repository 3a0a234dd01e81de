/*
 * Declares IsIdsaComponentVisible, a bool answer for one installer path.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaVisibilityChecker
{
    public interface IIdsaVisibilityManager
    {
        bool IsIdsaComponentVisible(string installerPath);
    }
}
