using System.Diagnostics;

namespace Installer.Core.Services.GeneralHelpers.SystemHelpers
{
    /// <summary>
    /// Process calls behind an interface, so callers can be tested with fakes.
    /// </summary>
    public interface IProcessWrappers
    {
        /// <summary>
        /// Starts the process; null if nothing was started.
        /// </summary>
        Process StartProcess(ProcessStartInfo startInfo);

        /// <summary>
        /// Runs a console tool hidden, waits for its end and returns its exit code and output; null if it could not
        /// be started.
        /// </summary>
        ProcessRunResult Run(string fileName, string arguments);
    }
}
