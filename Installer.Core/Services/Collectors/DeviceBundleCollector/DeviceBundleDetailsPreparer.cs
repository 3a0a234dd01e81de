/*
 * Formats device bundles into log text: the header, then three lines per bundle for the device,
 * the package INF by full path and the INF in use by published name. Null or empty input gives the
 * header followed by "(none)". An exception part-way through is logged, and the text built so far
 * is returned.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Installer.Core.Models;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.Collectors.DeviceBundleCollector
{
    /// <summary>
    /// One block of lines per bundle, e.g.
    /// <code>
    /// Device "Example Adapter" (PCI\VEN_1234&amp;DEV_0001\3&amp;0), class Display, problem code 0
    ///   Package INF: C:\pkg\Drivers\disp.inf, provider Example, version 1.2.3.4
    ///   INF in use: oem3.inf, provider Example, version 1.2.3.0
    /// </code>
    /// </summary>
    public class DeviceBundleDetailsPreparer : IDeviceBundleDetailsPreparer
    {
        public string PrepareDetailedInfoAboutDeviceBundles(ICollection<DeviceDataBundle> bundles, string header)
        {
            // Each entry starts with AppendLine, so the text never ends in a newline and the
            // header needs none of its own.
            var text = new StringBuilder(header);

            try
            {
                if (bundles == null || bundles.Count == 0)
                {
                    text.AppendLine().Append("  (none)");
                    return text.ToString();
                }

                foreach (var bundle in bundles)
                {
                    var device = bundle.Device;
                    text.AppendLine()
                        .Append($"Device \"{device.DisplayName}\" ({device.InstanceId}), class {device.ClassName}, problem code {device.ProblemCode}")
                        .AppendLine()
                        .Append($"  Package INF: {Describe(bundle.MatchingInstallerInf, bundle.MatchingInstallerInf?.FullPath)}")
                        .AppendLine()
                        .Append($"  INF in use: {Describe(bundle.InfUsedByDevice, bundle.InfUsedByDevice?.PublishedName)}");
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while preparing details about device bundles.");
            }

            return text.ToString();
        }

        private static string Describe(IInfFile inf, string name)
        {
            // A null INF prints "none". The name is passed in separately because the package INF
            // is shown by its path and the INF in use by its published name.
            return inf == null ? "none" : $"{name}, provider {inf.Provider}, version {inf.DriverVersion}";
        }
    }
}
