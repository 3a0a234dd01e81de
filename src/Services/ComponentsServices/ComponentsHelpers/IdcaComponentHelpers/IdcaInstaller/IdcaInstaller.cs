/*
 * Installs the component in two steps. It first records consent as accepted in the registry, then
 * runs the installer with one fixed parameter through the file installer, which picks the handler
 * for the file type.
 */
using System;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstaller;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller
{
    public class IdcaInstaller : IIdcaInstaller
    {
        private readonly IFileInstaller _fileInstaller;
        private readonly IIcipConsentRegKeySetter _icipConsentRegKeySetter;

        public IdcaInstaller(IFileInstaller fileInstaller, IIcipConsentRegKeySetter icipConsentRegKeySetter)
        {
            _fileInstaller = fileInstaller;
            _icipConsentRegKeySetter = icipConsentRegKeySetter;
        }

        public bool Install(string installerPath)
        {
            try
            {
                // Consent is written before the installer runs and is left as written whatever the
                // install returns. If the write fails, the install is skipped, the throw below is
                // logged and the result is false.
                var isIcipConsentConfirmed = _icipConsentRegKeySetter.AcceptConsent();
                if (isIcipConsentConfirmed)
                {
                    return _fileInstaller.InstallWithParams(installerPath, Constants.IdcaInstallParam);
                }
                throw new InvalidOperationException("Acceptance of ICIP consent failed.");
            }
            catch (Exception ex)
            {
                Core.Utilities.Logging.Logger.Exception(ex, "Something went wrong while installing IDCA components");
            }

            return false;
        }
    }
}
