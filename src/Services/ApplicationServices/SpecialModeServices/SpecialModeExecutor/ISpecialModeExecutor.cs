using System.Threading.Tasks;
using Installer.Views;

namespace Installer.Services.ApplicationServices.SpecialModeServices.SpecialModeExecutor
{
    public interface ISpecialModeExecutor
    {
        /// <summary>
        /// Runs the special mode the command line asks for; it closes the app itself when done.
        /// </summary>
        Task StartSpecialModeIfNeededAsync(StartWindow startWindow);
    }
}
