namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.Models
{
    /// <summary>
    /// A user profile on this machine.
    /// </summary>
    public class UserProfileInfo
    {
        /// <summary>
        /// Security identifier in string form, e.g. S-1-5-21-...-1001.
        /// </summary>
        public string Sid { get; set; }
    }
}
