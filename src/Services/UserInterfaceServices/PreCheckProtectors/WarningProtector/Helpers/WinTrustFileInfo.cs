/*
 * Names the file by a pointer to its path; hFile and pgKnownSubject stay zero, so only the path is
 * used.
 */
using System;
using System.Runtime.InteropServices;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Helpers
{
    /// <summary>
    /// WINTRUST_FILE_INFO of wintrust.h.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct WinTrustFileInfo
    {
        public uint cbStruct;
        public IntPtr pcwszFilePath;
        public IntPtr hFile;
        public IntPtr pgKnownSubject;
    }
}
