namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgPathFinder
{
    public interface IEgPathFinder
    {
        /// <summary>
        /// Path of the newest EG package in the extras folder, or null.
        /// </summary>
        string GetEgComponentPath();
    }
}
