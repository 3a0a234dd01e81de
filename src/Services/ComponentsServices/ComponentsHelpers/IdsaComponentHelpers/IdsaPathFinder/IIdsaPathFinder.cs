/*
 * Declares GetIdsaComponentPath, a parameterless call returning the component path as a string.
 */
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaPathFinder;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaPathFinder
{
    public interface IIdsaPathFinder
    {
        string GetIdsaComponentPath();
    }
}
