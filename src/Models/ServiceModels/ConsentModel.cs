using Installer.Models.Enums;

namespace Installer.Models.ServiceModels
{
    /// <summary>
    /// Texts of one consent, as its creator gives them.
    /// </summary>
    public class ConsentModel
    {
        public ConsentType ConsentType { get; set; }

        public string ConsentHeader { get; set; }

        /// <summary>
        /// Main text; web addresses in it are shown as links.
        /// </summary>
        public string ConsentText { get; set; }

        /// <summary>
        /// Text shown only when the user expands the details.
        /// </summary>
        public string ConsentDetailedText { get; set; }
    }
}
