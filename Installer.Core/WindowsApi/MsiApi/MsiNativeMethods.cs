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
        public const uint ERROR_NO_MORE_ITEMS = 259;

        // MSIDBOPEN_READONLY is the null persist mode.
        public static readonly IntPtr MsiDbOpenReadOnly = IntPtr.Zero;

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        public static extern uint MsiOpenDatabaseW(string databasePath, IntPtr persist, out IntPtr database);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        public static extern uint MsiDatabaseOpenViewW(IntPtr database, string query, out IntPtr view);

        [DllImport("msi.dll")]
        public static extern uint MsiViewExecute(IntPtr view, IntPtr record);

        [DllImport("msi.dll")]
        public static extern uint MsiViewFetch(IntPtr view, out IntPtr record);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        public static extern uint MsiRecordGetStringW(IntPtr record, uint field, StringBuilder valueBuffer, ref uint valueBufferSize);

        [DllImport("msi.dll")]
        public static extern uint MsiCloseHandle(IntPtr handle);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        public static extern uint MsiEnumRelatedProductsW(string upgradeCode, uint reserved, uint productIndex, StringBuilder productCode);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        public static extern uint MsiGetProductInfoW(string productCode, string property, StringBuilder valueBuffer, ref uint valueBufferSize);
    }
}
