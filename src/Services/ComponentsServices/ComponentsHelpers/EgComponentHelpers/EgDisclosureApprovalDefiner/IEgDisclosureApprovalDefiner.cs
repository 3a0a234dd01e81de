namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgDisclosureApprovalDefiner
{
    /// <summary>
    /// The user's answer to the EG disclosure on the terms screen; shared, so registered once.
    /// </summary>
    public interface IEgDisclosureApprovalDefiner
    {
        /// <summary>
        /// Null until the user answered.
        /// </summary>
        bool? IsDisclosureAccepted { get; set; }
    }
}
