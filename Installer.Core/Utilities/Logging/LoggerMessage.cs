namespace Installer.Core.Utilities.Logging
{
    /// <summary>
    /// One line of the installation details shown to the user.
    /// </summary>
    public class LoggerMessage
    {
        public LoggerMessage(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
