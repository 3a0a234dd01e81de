/*
 * Declares GetPath, a parameterless call that returns a path string.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextPathFinder
{
    public interface IIgccNextPathFinder
    {
        string GetPath();
    }
}
