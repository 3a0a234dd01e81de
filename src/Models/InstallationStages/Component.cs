namespace Installer.Models.InstallationStages
{
    /// <summary>
    /// One row of the finish stage's details list.
    /// </summary>
    public class Component
    {
        public string ComponentName { get; set; }
        public string Version { get; set; }

        /// <summary>
        /// Null when the component has no result.
        /// </summary>
        public bool? InstallSuccess { get; set; }
    }
}
