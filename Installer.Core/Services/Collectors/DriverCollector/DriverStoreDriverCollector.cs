/*
 * Finds and parses the INF each device uses now, with two caches under one lock: one by device
 * instance ID, one by INF published name. Devices that share a driver package therefore parse it
 * only once. A missing INF name gives null, which is cached for the device like a real result. An
 * exception is logged and returns null without caching anything. Reset clears both caches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Core.Utilities.Logging;
using Installer.Core.WindowsApi.CfgMgr32Api;

namespace Installer.Core.Services.Collectors.DriverCollector
{
    /// <summary>
    /// Reads the device's DEVPKEY_Device_DriverInfPath (oemNN.inf for a driver-store package, e.g. display.inf for a
    /// system driver) and parses that INF from %WINDIR%\INF.
    /// </summary>
    public class DriverStoreDriverCollector : IDriverStoreDriverCollector
    {
        private readonly IInfFileParser _infFileParser;
        private readonly object _lock = new object();

        // Device instance ID -> INF in use; published name -> parsed INF (devices share driver packages).
        private readonly Dictionary<string, IInfFile> _infByDevice = new Dictionary<string, IInfFile>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, IInfFile> _infByName = new Dictionary<string, IInfFile>(StringComparer.OrdinalIgnoreCase);

        public DriverStoreDriverCollector(IInfFileParser infFileParser)
        {
            _infFileParser = infFileParser;
        }

        public IInfFile GetInfUsedByDevice(IDevice device)
        {
            try
            {
                lock (_lock)
                {
                    // The whole lookup stays under the lock, so parallel calls for one device read
                    // and parse once, and Add never meets a duplicate key.
                    if (!_infByDevice.TryGetValue(device.InstanceId, out var inf))
                    {
                        inf = ReadInf(CfgMgr32Api.GetDriverInfName(device.InstanceId));
                        _infByDevice.Add(device.InstanceId, inf);
                    }

                    return inf;
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while reading the INF used by device \"{device?.InstanceId}\".");
            }

            return null;
        }

        public void Reset()
        {
            lock (_lock)
            {
                _infByDevice.Clear();
                _infByName.Clear();
            }
        }

        private IInfFile ReadInf(string publishedName)
        {
            if (string.IsNullOrEmpty(publishedName))
            {
                return null;
            }

            if (!_infByName.TryGetValue(publishedName, out var inf))
            {
                // For example, oem3.inf resolves to C:\Windows\INF\oem3.inf when Windows lives in
                // C:\Windows.
                var infPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "INF", publishedName);
                // Whatever the parser returns, including null, is cached under the name.
                inf = _infFileParser.Parse(infPath, publishedName);
                _infByName.Add(publishedName, inf);
            }

            return inf;
        }
    }
}
