namespace Installer.Models
{
    /// <summary>
    /// Labels of the start window; StartWindowViewModel wraps it and raises the change notifications.
    /// </summary>
    public class StartWindowModel
    {
        public string ApplicationTitle { get; set; }
        public string ApplicationName { get; set; }
        public string BeginOperationLabel { get; set; }
    }
}
