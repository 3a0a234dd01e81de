/*
 * Declares a parameterless lookup that returns the component path as a string.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaPathFinder
{
    public interface IIdcaPathFinder
    {
        string GetIdcaComponentPath();
    }
}
