/*
 * Same two install signatures as IFileInstaller, each taking a file path and returning a bool.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstaller.Installers
{
    public interface IGeneralInstaller
    {
        bool Install(string filePath);

        bool InstallWithParams(string filePath, params string[] additionalParams);
    }
}
