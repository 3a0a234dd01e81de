using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.GeneralHelpers.SystemHelpers;
using Installer.Core.Services.LoggingServices;
using Installer.Core.Utilities.Logging;
using OperationResult = Installer.Core.Models.Enums.OperationResult;

namespace Installer.Services.BehaviourExecutor
{
    /// <summary>
    /// Runs the driver operation with the Windows driver tool pnputil.
    /// Installation adds the package INF matching the devices and installs it; Repair and CleanInstall first remove the
    /// driver package the devices use now, then install (pnputil does not reinstall a driver of the same rank);
    /// Uninstall removes the driver package each device uses. Only driver-store packages (oemNN.inf) are removed.
    /// pnputil installs a package on every present device it matches and removes a package from every device using it,
    /// so each distinct INF is installed once and each distinct package removed once.
    /// The steps stop at the first failure, whose exit code is returned as <see cref="DriverResult.WinApiReturnCode"/>.
    /// </summary>
    public class BehaviourExecutor : IBehaviourExecutor
    {
        // Exit codes documented for pnputil (Windows system error codes).
        private const int ErrorSuccess = 0;
        // Nothing changed: no device needed the package (e.g. the same or a better driver is already installed).
        private const int ErrorNoMoreItems = 259;
        private const int ErrorSuccessRebootRequired = 3010;

        private static readonly Regex DriverStorePackageName = new Regex(@"^oem\d+\.inf$", RegexOptions.IgnoreCase);
        private static readonly string PnpUtilPath = Path.Combine(Environment.SystemDirectory, "pnputil.exe");

        private readonly IProcessWrappers _processWrappers;
        private readonly IInstallationDetailsLogger _installationDetailsLogger;
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        private bool _disposed;

        public BehaviourExecutor(IProcessWrappers processWrappers, IInstallationDetailsLogger installationDetailsLogger)
        {
            _processWrappers = processWrappers;
            _installationDetailsLogger = installationDetailsLogger;
        }

        public async Task<IOperationResult> ExecuteBehaviourAsync(ICollection<DeviceDataBundle> devices, DeviceOperationType deviceOperationType)
        {
            CancellationToken token = _cancellationTokenSource.Token;

            try
            {
                Logger.Message($"Starting the driver operation {deviceOperationType} on {devices.Count} device(s).");

                List<(string Arguments, string DetailLine)> steps = CreateSteps(devices, deviceOperationType);
                if (steps.Count == 0)
                {
                    Logger.Warning($"No device has a driver package for the operation {deviceOperationType}.");
                    return new DriverResult(OperationResult.NoDeviceForDriver, RebootType.NotRequired, null);
                }

                RebootType reboot = RebootType.NotRequired;
                foreach ((string arguments, string detailLine) in steps)
                {
                    // A cancel takes effect between steps; a running pnputil is never interrupted.
                    token.ThrowIfCancellationRequested();

                    _installationDetailsLogger.Log(detailLine);
                    ProcessRunResult result = await Task.Run(() => _processWrappers.Run(PnpUtilPath, arguments)).ConfigureAwait(false);
                    if (result == null)
                    {
                        throw new InvalidOperationException($"pnputil {arguments} could not be started.");
                    }

                    Logger.Message($"pnputil {arguments} ended with exit code {result.ExitCode}.{Environment.NewLine}{result.Output}");

                    switch (result.ExitCode)
                    {
                        case ErrorSuccess:
                            break;
                        case ErrorNoMoreItems:
                            _installationDetailsLogger.Log(Lang.DriverOperation_NothingChangedLabel);
                            break;
                        case ErrorSuccessRebootRequired:
                            _installationDetailsLogger.Log(Lang.DriverOperation_RebootRequiredLabel);
                            reboot = RebootType.RequiredLater;
                            break;
                        default:
                            _installationDetailsLogger.Log($"{Lang.DriverOperation_FailedWithCodeLabel} {result.ExitCode}");
                            return new DriverResult(OperationResult.Failure, reboot, result.ExitCode);
                    }
                }

                return new DriverResult(OperationResult.Success, reboot, null);
            }
            catch (Exception e) when (e is not OperationCanceledException)
            {
                Logger.Exception(e, "Something went wrong while executing the driver operation.");
                return new DriverResult(OperationResult.Failure, RebootType.NotRequired, null);
            }
        }

        public void CancelExecution()
        {
            if (!_disposed)
            {
                _cancellationTokenSource.Cancel();
            }
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                _disposed = true;
                _cancellationTokenSource.Dispose();
            }
        }

        /// <summary>
        /// The pnputil runs in order: removals first (Uninstall, Repair, CleanInstall), then installs (Installation, Repair, CleanInstall).
        /// </summary>
        private static List<(string Arguments, string DetailLine)> CreateSteps(ICollection<DeviceDataBundle> devices, DeviceOperationType deviceOperationType)
        {
            bool removes = deviceOperationType is DeviceOperationType.Uninstall or DeviceOperationType.Repair or DeviceOperationType.CleanInstall;
            bool installs = deviceOperationType is DeviceOperationType.Installation or DeviceOperationType.Repair or DeviceOperationType.CleanInstall;
            if (!removes && !installs)
            {
                throw new InvalidEnumArgumentException($"The driver operation {deviceOperationType} is not supported.");
            }

            // A repair or clean install touches only devices it can install again.
            IEnumerable<DeviceDataBundle> bundles = installs
                ? devices.Where(b => !string.IsNullOrEmpty(b.MatchingInstallerInf?.FullPath))
                : devices;

            var steps = new List<(string Arguments, string DetailLine)>();
            if (removes)
            {
                // A system driver (e.g. display.inf, hdaudio.inf) is published under its own name and cannot be removed;
                // only driver-store packages (oemNN.inf) are.
                steps.AddRange(bundles
                    .Where(b => DriverStorePackageName.IsMatch(b.InfUsedByDevice?.PublishedName ?? string.Empty))
                    .GroupBy(b => b.InfUsedByDevice.PublishedName, StringComparer.OrdinalIgnoreCase)
                    .Select(g => ($"/delete-driver {g.Key} /uninstall /force", $"{Lang.DriverOperation_RemovingLabel} {g.Key}: {DeviceNames(g)}")));
            }

            if (installs)
            {
                steps.AddRange(bundles
                    .GroupBy(b => b.MatchingInstallerInf.FullPath, StringComparer.OrdinalIgnoreCase)
                    .Select(g => ($"/add-driver \"{g.Key}\" /install", $"{Lang.DriverOperation_InstallingLabel} {Path.GetFileName(g.Key)}: {DeviceNames(g)}")));
            }

            return steps;
        }

        private static string DeviceNames(IEnumerable<DeviceDataBundle> bundles)
        {
            return string.Join(", ", bundles.Select(b => b.Device.DisplayName).Distinct());
        }
    }
}
