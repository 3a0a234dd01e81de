/*
 * Holds the disclosure answer as a nullable flag, which stays null until something sets it.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgDisclosureApprovalDefiner
{
    public class EgDisclosureApprovalDefiner : IEgDisclosureApprovalDefiner
    {
        public bool? IsDisclosureAccepted { get; set; }
    }
}
