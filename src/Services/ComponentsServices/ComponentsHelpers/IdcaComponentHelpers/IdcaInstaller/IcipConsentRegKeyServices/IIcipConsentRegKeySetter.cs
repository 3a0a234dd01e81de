/*
 * Declares two parameterless operations, AcceptConsent and DeclineConsent, each returning a bool
 * outcome.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices
{
    public interface IIcipConsentRegKeySetter
    {
        bool AcceptConsent();

        bool DeclineConsent();
    }
}
