using System;

namespace Installer.Core.Utilities.Logging
{
    /// <summary>
    /// One line of the installation details shown to the user.
    /// </summary>
    public class LoggerMessage
    {
        public LoggerMessage(DateTime timestamp, string text)
        {
            Timestamp = timestamp;
            Text = text;
        }

        public DateTime Timestamp { get; }
        public string Text { get; }

        public override string ToString()
        {
            return Text;
        }
    }
}
