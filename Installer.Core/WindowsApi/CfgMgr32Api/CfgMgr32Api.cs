using System;
using System.Text;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.WindowsApi.CfgMgr32Api
{
    /// <summary>
    /// Configuration manager calls: hardware rescan and device node queries.
    /// </summary>
    public static class CfgMgr32Api
    {
        // DEVPKEY_Device_DriverInfPath: name of the INF in %WINDIR%\INF the device's driver came from.
        private static readonly Guid DriverInfPathFormatId = new Guid("a8b865dd-2e3d-4094-ad97-e593a70c75d6");
        private const uint DriverInfPathPropertyId = 5;

        /// <summary>
        /// Same as "Scan for hardware changes" in Device Manager: re-enumerates the device tree from its root and
        /// waits for the end.
        /// </summary>
        public static void ScanForHardwareChanges()
        {
            try
            {
                var result = CfgMgr32NativeMethods.CM_Locate_DevNodeW(out var rootDevInst, null, CfgMgr32NativeMethods.CM_LOCATE_DEVNODE_NORMAL);

                if (result == CfgMgr32NativeMethods.CR_SUCCESS)
                {
                    result = CfgMgr32NativeMethods.CM_Reenumerate_DevNode(rootDevInst, CfgMgr32NativeMethods.CM_REENUMERATE_SYNCHRONOUS);
                }

                if (result != CfgMgr32NativeMethods.CR_SUCCESS)
                {
                    Logger.Warning($"Scanning for hardware changes failed. CONFIGRET = {result}.");
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while scanning for hardware changes.");
            }
        }

        /// <summary>
        /// Device Manager problem code of a device node; 0 when it has none.
        /// </summary>
        public static uint GetProblemCode(uint devInst)
        {
            var result = CfgMgr32NativeMethods.CM_Get_DevNode_Status(out var status, out var problemNumber, devInst, 0);

            return result == CfgMgr32NativeMethods.CR_SUCCESS && (status & CfgMgr32NativeMethods.DN_HAS_PROBLEM) != 0
                ? problemNumber
                : 0;
        }

        /// <summary>
        /// File name (e.g. oem12.inf) of the INF the device's driver was installed from; null when the device has
        /// no driver or is not present.
        /// </summary>
        public static string GetDriverInfName(string deviceInstanceId)
        {
            if (CfgMgr32NativeMethods.CM_Locate_DevNodeW(out var devInst, deviceInstanceId, CfgMgr32NativeMethods.CM_LOCATE_DEVNODE_NORMAL)
                != CfgMgr32NativeMethods.CR_SUCCESS)
            {
                return null;
            }

            var key = new DevPropKey(DriverInfPathFormatId, DriverInfPathPropertyId);
            var buffer = new byte[520];
            var size = (uint)buffer.Length;

            if (CfgMgr32NativeMethods.CM_Get_DevNode_PropertyW(devInst, ref key, out _, buffer, ref size, 0) != CfgMgr32NativeMethods.CR_SUCCESS)
            {
                return null;
            }

            // DEVPROP_TYPE_STRING: UTF-16 with a terminating null.
            return Encoding.Unicode.GetString(buffer, 0, (int)size).TrimEnd('\0');
        }
    }
}
