/*
 * Declares installing a file by path, plainly or with extra params string arguments, returning a
 * bool.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstaller
{
    public interface IFileInstaller
    {
        bool Install(string filePath);

        bool InstallWithParams(string filePath, params string[] additionalParams);
    }
}
