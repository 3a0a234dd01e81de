/*
 * Writes the consent state into the local machine registry as a DWORD, under the key and value
 * names the consent checker reads: 1 to accept, 0 to decline. Both methods log any exception, such
 * as missing write access, and return false for it.
 */
using System;
using Microsoft.Win32;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices
{
    public class IcipConsentRegKeySetter : IIcipConsentRegKeySetter
    {
        public bool AcceptConsent()
        {
            try
            {
                // CreateSubKey opens the key for writing and creates it first if it is absent, so
                // accepting also works where the key never existed.
                using (var icipKey = Registry.LocalMachine.CreateSubKey(Constants.IcipConsentRegKeySubPath))
                {
                    icipKey.SetValue(Constants.IcipConsentValueName, 1, RegistryValueKind.DWord);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Something went wrong while accepting of ICIP consent in registry.");
            }

            return false;
        }

        public bool DeclineConsent()
        {
            try
            {
                using (var icipKey =
                    Registry.LocalMachine.OpenSubKey(Constants.IcipConsentRegKeySubPath, true))
                {
                    // Declining with no key or no value leaves the registry untouched and still
                    // succeeds, because the checker already treats that state as not accepted.
                    if (icipKey == null)
                    {
                        return true;
                    }

                    var consentKeyValue = icipKey.GetValue(Constants.IcipConsentValueName);
                    if (consentKeyValue == null)
                    {
                        return true;
                    }

                    // An existing value of any type is overwritten with a DWORD 0.
                    icipKey.SetValue(Constants.IcipConsentValueName, 0, RegistryValueKind.DWord);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Something went wrong while setting declining of ICIP consent in registry.");
            }

            return false;
        }
    }
}
