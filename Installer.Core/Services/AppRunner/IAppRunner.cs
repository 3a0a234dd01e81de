namespace Installer.Core.Services.AppRunner
{
    /// <summary>
    /// Starts a user-facing application.
    /// </summary>
    public interface IAppRunner
    {
        /// <summary>
        /// True if the application was started.
        /// </summary>
        bool Run(string appPath);
    }
}
