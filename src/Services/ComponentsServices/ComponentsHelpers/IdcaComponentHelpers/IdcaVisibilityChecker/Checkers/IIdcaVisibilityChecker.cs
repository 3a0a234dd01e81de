/*
 * Declares CanBeVisible, a bool test made against one installer path.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaVisibilityChecker.Checkers
{
    public interface IIdcaVisibilityChecker
    {
        bool CanBeVisible(string installerPath);
    }
}
