/*
 * Enumerates every present device through SetupAPI once and caches the list until Reset.
 * GetPresentDevices fills the cache under a lock, so concurrent first calls enumerate only once.
 * Each device is read into a Device holding its name, instance ID, upper-cased hardware and
 * compatible IDs, setup class and problem code. If the device set cannot be opened or any
 * exception occurs, the devices read so far are returned, and that partial or empty list is cached
 * like a full one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Utilities.Logging;
using Installer.Core.WindowsApi.CfgMgr32Api;
using Installer.Core.WindowsApi.SetupApi;

namespace Installer.Core.Services.Collectors.DeviceCollector
{
    /// <summary>
    /// Enumerates present devices of every setup class through SetupAPI.
    /// </summary>
    public class DevicesCollector : IDevicesCollector
    {
        private readonly object _lock = new object();
        /// <summary>
        /// Null means not yet enumerated; Reset sets it back to null.
        /// </summary>
        private ICollection<IDevice> _devices;

        public ICollection<IDevice> GetPresentDevices()
        {
            lock (_lock)
            {
                return _devices ??= CollectPresentDevices();
            }
        }

        public void Reset()
        {
            lock (_lock)
            {
                _devices = null;
            }
        }

        private static ICollection<IDevice> CollectPresentDevices()
        {
            var devices = new List<IDevice>();
            // Zero marks a set that was never opened, so the finally block does not destroy it.
            var deviceInfoSet = IntPtr.Zero;

            try
            {
                deviceInfoSet = SetupApiNativeMethods.SetupDiGetClassDevsW(IntPtr.Zero, null, IntPtr.Zero,
                    SetupApiNativeMethods.DIGCF_PRESENT | SetupApiNativeMethods.DIGCF_ALLCLASSES);

                if (deviceInfoSet == SetupApiNativeMethods.InvalidHandleValue)
                {
                    Logger.Error($"Enumerating devices failed. Win32 error = {Marshal.GetLastWin32Error()}.");
                    return devices;
                }

                var deviceInfoData = new SpDevInfoData { CbSize = (uint)Marshal.SizeOf<SpDevInfoData>() };

                // CbSize must be set before the first call. The enumeration returns false past the
                // last device or on error, which ends the loop.
                for (uint index = 0; SetupApiNativeMethods.SetupDiEnumDeviceInfo(deviceInfoSet, index, ref deviceInfoData); index++)
                {
                    devices.Add(ReadDevice(deviceInfoSet, deviceInfoData));
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while collecting present devices.");
            }
            finally
            {
                // Runs on every path, including the early return after a failed open.
                if (deviceInfoSet != IntPtr.Zero && deviceInfoSet != SetupApiNativeMethods.InvalidHandleValue)
                {
                    SetupApiNativeMethods.SetupDiDestroyDeviceInfoList(deviceInfoSet);
                }
            }

            return devices;
        }

        private static IDevice ReadDevice(IntPtr deviceInfoSet, SpDevInfoData deviceInfoData)
        {
            // A fixed buffer of 1024 characters; the unused tail stays zero and is trimmed below.
            var instanceId = new char[1024];
            SetupApiNativeMethods.SetupDiGetDeviceInstanceIdW(deviceInfoSet, ref deviceInfoData, instanceId, instanceId.Length, out _);

            // Hardware IDs come before compatible IDs, each list ordered most specific first.
            var ids = ReadProperty(deviceInfoSet, deviceInfoData, SetupApiNativeMethods.SPDRP_HARDWAREID)
                .Concat(ReadProperty(deviceInfoSet, deviceInfoData, SetupApiNativeMethods.SPDRP_COMPATIBLEIDS))
                .Select(id => id.ToUpperInvariant())
                .ToList();

            // The friendly name when set, otherwise the device description; null if neither
            // exists.
            var displayName = ReadProperty(deviceInfoSet, deviceInfoData, SetupApiNativeMethods.SPDRP_FRIENDLYNAME).FirstOrDefault()
                              ?? ReadProperty(deviceInfoSet, deviceInfoData, SetupApiNativeMethods.SPDRP_DEVICEDESC).FirstOrDefault();
            var className = ReadProperty(deviceInfoSet, deviceInfoData, SetupApiNativeMethods.SPDRP_CLASS).FirstOrDefault();

            return new Device(displayName, new string(instanceId).TrimEnd('\0'), ids, className,
                CfgMgr32Api.GetProblemCode(deviceInfoData.DevInst));
        }

        /// <summary>
        /// A string (REG_SZ) or string list (REG_MULTI_SZ) device property; empty when the device lacks it.
        /// </summary>
        private static IEnumerable<string> ReadProperty(IntPtr deviceInfoSet, SpDevInfoData deviceInfoData, uint property)
        {
            // This call passes no buffer only to learn the required size in bytes, so its false
            // result is expected and ignored.
            SetupApiNativeMethods.SetupDiGetDeviceRegistryPropertyW(deviceInfoSet, ref deviceInfoData, property, out _, null, 0, out var requiredSize);

            if (requiredSize <= 0)
            {
                return Enumerable.Empty<string>();
            }

            var buffer = new byte[requiredSize];

            if (!SetupApiNativeMethods.SetupDiGetDeviceRegistryPropertyW(deviceInfoSet, ref deviceInfoData, property, out _, buffer, buffer.Length, out _))
            {
                return Enumerable.Empty<string>();
            }

            // The bytes are UTF-16. Splitting on NUL turns a string list into its items and drops
            // the terminators, so A, NUL, B, NUL, NUL gives A and B.
            return Encoding.Unicode.GetString(buffer).Split('\0', StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
