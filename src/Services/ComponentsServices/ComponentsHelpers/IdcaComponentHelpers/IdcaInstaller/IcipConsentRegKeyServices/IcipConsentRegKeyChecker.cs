/*
 * Reads the consent value from the local machine registry and reports it as accepted only when it
 * is stored as the integer 1.
 */
using System;
using Microsoft.Win32;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices
{
    public class IcipConsentRegKeyChecker : IIcipConsentRegKeyChecker
    {
        public bool IsConsentAlreadyAccepted()
        {
            try
            {
                using (var icipSubKey = Registry.LocalMachine.OpenSubKey(Constants.IcipConsentRegKeySubPath))
                {
                    // A missing key makes icipSubKey null and the test false. A value of another
                    // type, such as the string "1", also fails the int pattern. A DWORD value is
                    // read back as an int, so a DWORD of 1 is the only accepted case.
                    if (!(icipSubKey?.GetValue(Constants.IcipConsentValueName) is int icipConsentValue))
                    {
                        return false;
                    }

                    return icipConsentValue == 1;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Something went wrong while checking if ICIP consent is already approved");
            }

            return false;
        }
    }
}
