namespace Installer.Core.Services.GeneralHelpers.SystemHelpers
{
    /// <summary>
    /// Exit code and console output of a finished command line tool.
    /// </summary>
    public class ProcessRunResult
    {
        public ProcessRunResult(int exitCode, string output)
        {
            ExitCode = exitCode;
            Output = output;
        }

        public int ExitCode { get; }

        /// <summary>
        /// Standard output followed by standard error.
        /// </summary>
        public string Output { get; }
    }
}
