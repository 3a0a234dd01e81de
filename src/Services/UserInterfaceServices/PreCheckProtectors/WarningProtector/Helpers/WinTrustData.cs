/*
 * Mirrors the native struct field by field; the sequential order must match it, since cbStruct
 * sends the struct's size and the native side reads fields by position.
 */
using System;
using System.Runtime.InteropServices;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Helpers
{
    /// <summary>
    /// WINTRUST_DATA of wintrust.h, with the union reduced to the file pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct WinTrustData
    {
        public uint cbStruct;
        public IntPtr pPolicyCallbackData;
        public IntPtr pSIPClientData;
        public uint dwUIChoice;
        public uint fdwRevocationChecks;
        public uint dwUnionChoice;
        public IntPtr pFile;
        public uint dwStateAction;
        /// <summary>
        /// Written by the verify call and read by the close call.
        /// </summary>
        public IntPtr hWVTStateData;
        public IntPtr pwszURLReference;
        public uint dwProvFlags;
        public uint dwUIContext;
        public IntPtr pSignatureSettings;
    }
}
