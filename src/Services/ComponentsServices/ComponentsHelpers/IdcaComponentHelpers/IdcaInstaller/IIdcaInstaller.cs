/*
 * Declares one Install call that takes an installer path and returns a bool outcome.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller
{
    public interface IIdcaInstaller
    {
        bool Install(string installerPath);
    }
}
