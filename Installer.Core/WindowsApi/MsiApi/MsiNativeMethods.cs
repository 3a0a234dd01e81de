using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Installer.Core.WindowsApi.MsiApi
{
    /// <summary>
    /// msi.dll declarations.
    /// </summary>
    internal static class MsiNativeMethods
    {
        public const uint ERROR_SUCCESS = 0;
        public const uint ERROR_MORE_DATA = 234;

        // MSIDBOPEN_READONLY is the null persist mode.
        public static readonly IntPtr MsiDbOpenReadOnly = IntPtr.Zero;

        // An MSIHANDLE is a 32-bit unsigned long on every platform, hence uint below.
        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        public static extern uint MsiOpenDatabaseW(string databasePath, IntPtr persist, out uint database);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        public static extern uint MsiDatabaseOpenViewW(uint database, string query, out uint view);

        [DllImport("msi.dll")]
        public static extern uint MsiViewExecute(uint view, uint record);

        [DllImport("msi.dll")]
        public static extern uint MsiViewFetch(uint view, out uint record);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        public static extern uint MsiRecordGetStringW(uint record, uint field, StringBuilder valueBuffer, ref uint valueBufferSize);

        [DllImport("msi.dll")]
        public static extern uint MsiCloseHandle(uint handle);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        public static extern uint MsiEnumRelatedProductsW(string upgradeCode, uint reserved, uint productIndex, StringBuilder productCode);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        public static extern uint MsiGetProductInfoW(string productCode, string property, StringBuilder valueBuffer, ref uint valueBufferSize);
    }
}
