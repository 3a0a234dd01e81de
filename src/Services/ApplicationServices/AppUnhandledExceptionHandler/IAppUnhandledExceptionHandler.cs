using System.Windows;

namespace Installer.Services.ApplicationServices.AppUnhandledExceptionHandler
{
    public interface IAppUnhandledExceptionHandler
    {
        /// <summary>
        /// Hooks the application, domain and task-scheduler handlers for exceptions nobody caught.
        /// </summary>
        void SetupExceptionHandling(Application application);
    }
}
