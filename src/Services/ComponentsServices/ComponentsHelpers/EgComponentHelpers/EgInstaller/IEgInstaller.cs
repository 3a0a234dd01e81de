using System.Threading.Tasks;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstaller
{
    public interface IEgInstaller
    {
        /// <summary>
        /// True when the package was installed.
        /// </summary>
        Task<bool> InstallAsync(string installerPath);
    }
}
