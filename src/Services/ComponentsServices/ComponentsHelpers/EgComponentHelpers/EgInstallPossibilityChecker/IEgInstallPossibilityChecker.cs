using System.Threading.Tasks;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker
{
    /// <summary>
    /// One condition the EG installation needs.
    /// </summary>
    public interface IEgInstallPossibilityChecker
    {
        Task<bool> IsPossibleAsync(string installerPath);
    }
}
