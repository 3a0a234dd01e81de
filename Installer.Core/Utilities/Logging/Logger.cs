using System;
using System.IO;

namespace Installer.Core.Utilities.Logging
{
    /// <summary>
    /// Process-wide file log: one line per entry (timestamp, level, text) in a file of its own per run under %TEMP%.
    /// Thread-safe and never throws.
    /// </summary>
    public static class Logger
    {
        private static readonly object FileLock = new object();

        /// <summary>
        /// Full path of this run's log file (opened by the app's log-file opener).
        /// </summary>
        public static string LogFilePath { get; } = Path.Combine(Path.GetTempPath(), $"GraphicsDriverInstaller_{DateTime.Now:yyyyMMdd_HHmmss}_{Environment.ProcessId}.log");

        public static void Message(string message)
        {
            Write("INFO", message);
        }

        public static void Warning(string message)
        {
            Write("WARNING", message);
        }

        public static void Error(string message)
        {
            Write("ERROR", message);
        }

        public static void Exception(Exception exception)
        {
            Write("ERROR", exception?.ToString());
        }

        public static void Exception(Exception exception, string message)
        {
            Write("ERROR", $"{message}{Environment.NewLine}{exception}");
        }

        private static void Write(string level, string text)
        {
            try
            {
                string line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {text}{Environment.NewLine}";
                lock (FileLock)
                {
                    File.AppendAllText(LogFilePath, line);
                }
            }
            catch (Exception)
            {
                // Logging must never break the caller; a line that cannot be written is lost.
            }
        }
    }
}
