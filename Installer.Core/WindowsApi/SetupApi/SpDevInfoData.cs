using System;
using System.Runtime.InteropServices;

namespace Installer.Core.WindowsApi.SetupApi
{
    /// <summary>
    /// SP_DEVINFO_DATA: one device of a device information set.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SpDevInfoData
    {
        public uint CbSize;
        public Guid ClassGuid;
        public uint DevInst;
        public IntPtr Reserved;
    }
}
