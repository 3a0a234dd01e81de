/*
 * P/Invoke signatures and constants for the cfgmgr32 calls CfgMgr32Api makes; every function
 * returns a CONFIGRET code that callers compare against CR_SUCCESS.
 */
using System.Runtime.InteropServices;

namespace Installer.Core.WindowsApi.CfgMgr32Api
{
    /// <summary>
    /// cfgmgr32.dll declarations.
    /// </summary>
    internal static class CfgMgr32NativeMethods
    {
        public const uint CR_SUCCESS = 0;
        public const uint CM_LOCATE_DEVNODE_NORMAL = 0;
        /// <summary>
        /// Makes CM_Reenumerate_DevNode return only after re-enumeration finishes.
        /// </summary>
        public const uint CM_REENUMERATE_SYNCHRONOUS = 0x1;
        /// <summary>
        /// Status bit that GetProblemCode tests before trusting the problem number.
        /// </summary>
        public const uint DN_HAS_PROBLEM = 0x400;

        [DllImport("cfgmgr32.dll", CharSet = CharSet.Unicode)]
        public static extern uint CM_Locate_DevNodeW(out uint devInst, string deviceId, uint flags);

        [DllImport("cfgmgr32.dll")]
        public static extern uint CM_Reenumerate_DevNode(uint devInst, uint flags);

        [DllImport("cfgmgr32.dll")]
        public static extern uint CM_Get_DevNode_Status(out uint status, out uint problemNumber, uint devInst, uint flags);

        /// <summary>
        /// DevPropKey is passed by ref, and bufferSize is in bytes and receives the size of the
        /// returned data.
        /// </summary>
        [DllImport("cfgmgr32.dll", CharSet = CharSet.Unicode)]
        public static extern uint CM_Get_DevNode_PropertyW(uint devInst, ref DevPropKey propertyKey, out uint propertyType,
            byte[] buffer, ref uint bufferSize, uint flags);
    }
}
