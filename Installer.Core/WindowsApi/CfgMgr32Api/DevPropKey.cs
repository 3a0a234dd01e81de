/*
 * Mirrors the native DEVPROPKEY layout, a GUID followed by a 32-bit property ID, so it can be
 * passed by reference to cfgmgr32.
 */
using System;
using System.Runtime.InteropServices;

namespace Installer.Core.WindowsApi.CfgMgr32Api
{
    /// <summary>
    /// DEVPROPKEY: identifies a unified device property.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct DevPropKey
    {
        public Guid FormatId;
        public uint PropertyId;

        public DevPropKey(Guid formatId, uint propertyId)
        {
            FormatId = formatId;
            PropertyId = propertyId;
        }
    }
}
