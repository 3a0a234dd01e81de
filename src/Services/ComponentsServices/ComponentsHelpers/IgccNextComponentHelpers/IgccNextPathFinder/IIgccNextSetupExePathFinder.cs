/*
 * Declares a GetPath signature identical to the one in IIgccNextPathFinder, returning a string.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextPathFinder
{
    public interface IIgccNextSetupExePathFinder
    {
        string GetPath();
    }
}
