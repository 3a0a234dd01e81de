/*
 * Declares IsIdcaComponentVisible, a bool answer for a given installer path.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaVisibilityChecker
{
    public interface IIdcaVisibilityManager
    {
        bool IsIdcaComponentVisible(string installerPath);
    }
}
