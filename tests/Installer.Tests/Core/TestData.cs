/*
 * Creates in-memory devices and INF models whose install sections are derived from their IDs, so
 * tests can predict which section a reader will find.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Tests.Core
{
    /// <summary>
    /// Builds devices and INFs for the collector tests.
    /// </summary>
    public static class TestData
    {
        public static IDevice Device(string instanceId, params string[] ids)
        {
            // The instance ID fills both of the first two constructor arguments.
            return new Device(instanceId, instanceId, ids, null, 0);
        }

        /// <param name="ids">Hardware IDs, each with install section "Install_{id}".</param>
        public static IInfFile Inf(string className, string provider, params string[] ids)
        {
            // ToDictionary throws on IDs that differ only in case, such as "id_a" and "ID_A", and
            // lookups ignore case.
            var models = ids.ToDictionary(id => id, id => $"Install_{id}", StringComparer.OrdinalIgnoreCase);

            // The comparison is exact, so "display" yields a plain InfFile, and display INFs get
            // the single entry 13.
            return className == "Display"
                ? new DisplayInfFile($"{provider}.inf", null, className, provider, new Version(1, 0), null, models, new List<int> { 13 })
                : new InfFile($"{provider}.inf", null, className, provider, new Version(1, 0), null, models);
        }
    }
}
