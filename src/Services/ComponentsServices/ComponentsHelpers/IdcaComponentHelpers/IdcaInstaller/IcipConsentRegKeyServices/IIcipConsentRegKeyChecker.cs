/*
 * Declares a parameterless bool query, IsConsentAlreadyAccepted, with no path or key input.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices
{
    public interface IIcipConsentRegKeyChecker
    {
        bool IsConsentAlreadyAccepted();
    }
}
