/*
 * Allows the installation only when the consent registry check reports that consent is already
 * accepted.
 */
using System;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstallPossibilityChecker.Checkers
{
    public class IcipConsentApprovalChecker : IIdcaInstallPossibilityChecker
    {
        private readonly IIcipConsentRegKeyChecker _icipConsentRegKeyChecker;

        public IcipConsentApprovalChecker(IIcipConsentRegKeyChecker icipConsentRegKeyChecker)
        {
            _icipConsentRegKeyChecker = icipConsentRegKeyChecker;
        }

        /// <summary>
        /// The installer path is not consulted. The answer depends only on the stored consent
        /// state.
        /// </summary>
        public bool IsPossible(string installerPath)
        {
            try
            {
                // A negative answer and an exception from the check both end in false, so an
                // unreadable state counts as not accepted.
                if (_icipConsentRegKeyChecker.IsConsentAlreadyAccepted())
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex,
                    "Something went wrong while checking if IDCA installation is possible depending on consent approval");
            }

            return false;
        }
    }
}
