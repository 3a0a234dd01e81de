namespace Installer.Services.ApplicationServices.AppStartupPreparer
{
    public interface IAppStartupPreparer
    {
        /// <summary>
        /// Prepares the process before any window opens: true to go on with a special or the normal
        /// mode, false when nothing more is to be done, null when the preparation failed.
        /// </summary>
        bool? ExecuteOperations();
    }
}
