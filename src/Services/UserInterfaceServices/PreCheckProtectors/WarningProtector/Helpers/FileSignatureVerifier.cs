/*
 * Checks a file's Authenticode signature by copying its path into unmanaged memory and wrapping it
 * in the WinTrust file and data structs. It then calls WinVerifyTrust twice: once to verify the
 * file and once to release the verification state. Both unmanaged blocks are freed only after both
 * calls, because the data struct points at the file info and the file info points at the path.
 */
using System;
using System.Runtime.InteropServices;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Helpers
{
    /// <summary>
    /// Verifies a file's signature with WinVerifyTrust, without UI and without revocation checks over the network.
    /// </summary>
    public class FileSignatureVerifier : IFileSignatureVerifier
    {
        public bool IsSigned(string filePath)
        {
            IntPtr pathPointer = Marshal.StringToHGlobalUni(filePath);
            var fileInfo = new WinTrustFileInfo
            {
                cbStruct = (uint)Marshal.SizeOf<WinTrustFileInfo>(),
                pcwszFilePath = pathPointer
            };
            IntPtr fileInfoPointer = Marshal.AllocHGlobal(Marshal.SizeOf<WinTrustFileInfo>());
            try
            {
                // fDeleteOld is false because the block was just allocated and holds no earlier
                // structure to release.
                Marshal.StructureToPtr(fileInfo, fileInfoPointer, false);
                var trustData = new WinTrustData
                {
                    cbStruct = (uint)Marshal.SizeOf<WinTrustData>(),
                    dwUIChoice = WinTrustNativeMethods.WTD_UI_NONE,
                    fdwRevocationChecks = WinTrustNativeMethods.WTD_REVOKE_NONE,
                    dwUnionChoice = WinTrustNativeMethods.WTD_CHOICE_FILE,
                    pFile = fileInfoPointer,
                    dwStateAction = WinTrustNativeMethods.WTD_STATEACTION_VERIFY,
                    dwProvFlags = WinTrustNativeMethods.WTD_CACHE_ONLY_URL_RETRIEVAL
                };
                Guid action = WinTrustNativeMethods.WINTRUST_ACTION_GENERIC_VERIFY_V2;

                // The call writes its state handle into trustData through the ref, and the close
                // call below needs that handle; any nonzero result, such as for an unsigned or
                // untrusted file, makes the method return false.
                int result = WinTrustNativeMethods.WinVerifyTrust(IntPtr.Zero, ref action, ref trustData);

                // Releases the state the verification kept.
                trustData.dwStateAction = WinTrustNativeMethods.WTD_STATEACTION_CLOSE;
                WinTrustNativeMethods.WinVerifyTrust(IntPtr.Zero, ref action, ref trustData);

                return result == 0;
            }
            finally
            {
                Marshal.FreeHGlobal(fileInfoPointer);
                Marshal.FreeHGlobal(pathPointer);
            }
        }
    }
}
