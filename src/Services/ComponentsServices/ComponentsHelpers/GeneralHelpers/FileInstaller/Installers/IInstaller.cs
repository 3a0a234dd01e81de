/*
 * Adds a DoesInstallerSupportFile query to the two install signatures, letting a caller test a
 * path before calling Install on this implementation.
 */
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstaller.Installers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstaller.Installers
{
    public interface IInstaller
    {
        bool DoesInstallerSupportFile(string installerPath);

        bool Install(string filePath);

        bool InstallWithParams(string filePath, params string[] additionalParams);
    }
}
