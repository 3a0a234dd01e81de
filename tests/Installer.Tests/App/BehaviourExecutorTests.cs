/*
 * Runs the container-built behaviour executor through each device operation type against a fake
 * machine whose process runner records every started command line and returns a settable exit
 * code. Each test builds device bundles, each pairing a package INF (or none) with an INF in use,
 * then runs one operation. It compares the ordered pnputil arguments with the expected add-driver
 * and delete-driver calls and checks the DriverResult's outcome, reboot type and WinAPI code. Exit
 * codes are set on the fake before the run, and cancellation is triggered from the fake's run
 * hook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Services.BehaviourExecutor;
using Installer.Tests.App.Fakes;
using Xunit;
using OperationResult = Installer.Core.Models.Enums.OperationResult;

namespace Installer.Tests.App
{
    /// <summary>
    /// The driver operation as the container builds it; only pnputil (the process runner) is faked.
    /// </summary>
    [Collection("Container")]
    public class BehaviourExecutorTests
    {
        /// <summary>
        /// Two package INF paths; bundles that share one path show that it is installed only once.
        /// </summary>
        private const string InfA = @"C:\pkg\a.inf";
        private const string InfB = @"C:\pkg\b.inf";

        /// <summary>
        /// xUnit creates a new class instance per test, so each test starts with an empty Started
        /// list and default exit code.
        /// </summary>
        private readonly FakeWindows _windows = new FakeWindows();

        /// <summary>
        /// A null packageInf means the installer has no matching INF for the device; the INF in use
        /// always lives under the Windows INF folder, and only its published name varies (null, an
        /// oem name or a system name).
        /// </summary>
        private static DeviceDataBundle Bundle(string name, string packageInf, string publishedNameInUse = null)
        {
            return new DeviceDataBundle(new Device(name, null, Array.Empty<string>(), "Display", 0),
                                        packageInf == null ? null : Inf(packageInf, null),
                                        Inf(@"C:\Windows\INF\x.inf", publishedNameInUse));
        }

        private static InfFile Inf(string fullPath, string publishedName)
        {
            // Every INF gets the same class, provider and version 1.0, so only the path and
            // published name tell bundles apart.
            return new InfFile(fullPath, publishedName, "Display", "Example", new Version(1, 0), null, new Dictionary<string, string>());
        }

        /// <summary>
        /// Resolves the executor from the container that the fake machine builds.
        /// </summary>
        private IBehaviourExecutor CreateExecutor() => _windows.Build().Resolve<IBehaviourExecutor>();

        /// <summary>
        /// The executor is disposed as soon as the single run completes.
        /// </summary>
        private async Task<IOperationResult> RunAsync(DeviceOperationType type, params DeviceDataBundle[] devices)
        {
            using IBehaviourExecutor executor = CreateExecutor();
            return await executor.ExecuteBehaviourAsync(devices, type);
        }

        /// <summary>
        /// The pnputil arguments, in the order they ran.
        /// </summary>
        private IEnumerable<string> PnpUtilCalls => _windows.Started.Select(s => s.Substring(s.IndexOf(' ') + 1));

        /// <summary>
        /// Assert.IsType needs exactly DriverResult, not a subtype; a null code means no WinAPI
        /// return code was kept.
        /// </summary>
        private static void AssertResult(IOperationResult result, OperationResult expected, RebootType reboot, int? code)
        {
            var driverResult = Assert.IsType<DriverResult>(result);
            Assert.Equal(expected, driverResult.OperationResult);
            Assert.Equal(reboot, driverResult.Reboot);
            Assert.Equal(code, driverResult.WinApiReturnCode);
        }

        [Fact]
        public async Task Installation_InstallsEachDistinctPackageInfOnce()
        {
            // GPU 1 and GPU 2 share InfA, Audio has InfB and Other has none, so two adds are
            // expected, in first-seen order, and nothing for Other.
            IOperationResult result = await RunAsync(DeviceOperationType.Installation,
                Bundle("GPU 1", InfA, "oem5.inf"), Bundle("GPU 2", InfA), Bundle("Audio", InfB), Bundle("Other", null));

            Assert.Equal(new[] { $"/add-driver \"{InfA}\" /install", $"/add-driver \"{InfB}\" /install" }, PnpUtilCalls);
            AssertResult(result, OperationResult.Success, RebootType.NotRequired, null);
        }

        [Fact]
        public async Task Repair_RemovesThePackageInUseThenInstalls()
        {
            // The published name in use, oem5.inf, is deleted with /uninstall /force before the
            // package INF is added.
            IOperationResult result = await RunAsync(DeviceOperationType.Repair, Bundle("GPU", InfA, "oem5.inf"));

            Assert.Equal(new[] { "/delete-driver oem5.inf /uninstall /force", $"/add-driver \"{InfA}\" /install" }, PnpUtilCalls);
            AssertResult(result, OperationResult.Success, RebootType.NotRequired, null);
        }

        [Fact]
        public async Task CleanInstall_OverSystemDriversRemovesNothingAndInstalls()
        {
            // The drivers in use are display.inf and hdaudio.inf, and neither is deleted; only the
            // two package INFs are added.
            IOperationResult result = await RunAsync(DeviceOperationType.CleanInstall, Bundle("GPU", InfA, "display.inf"), Bundle("Audio", InfB, "hdaudio.inf"));

            Assert.Equal(new[] { $"/add-driver \"{InfA}\" /install", $"/add-driver \"{InfB}\" /install" }, PnpUtilCalls);
            AssertResult(result, OperationResult.Success, RebootType.NotRequired, null);
        }

        [Fact]
        public async Task Uninstall_RemovesEachPackageInUseOnceAndSkipsSystemDrivers()
        {
            // oem5.inf and OEM5.INF differ only in case yet give one delete; Basic runs
            // display.inf, has no package INF and is left alone.
            IOperationResult result = await RunAsync(DeviceOperationType.Uninstall,
                Bundle("GPU 1", InfA, "oem5.inf"), Bundle("GPU 2", InfA, "OEM5.INF"), Bundle("Basic", null, "display.inf"));

            Assert.Equal(new[] { "/delete-driver oem5.inf /uninstall /force" }, PnpUtilCalls);
            AssertResult(result, OperationResult.Success, RebootType.NotRequired, null);
        }

        [Fact]
        public async Task NoMatchingInf_ReturnsNoDeviceForDriverWithoutRunningTheTool()
        {
            // The only device lacks a package INF, so no process starts at all.
            IOperationResult result = await RunAsync(DeviceOperationType.Installation, Bundle("Other", null, "oem5.inf"));

            Assert.Empty(_windows.Started);
            AssertResult(result, OperationResult.NoDeviceForDriver, RebootType.NotRequired, null);
        }

        [Fact]
        public async Task RebootRequiredCode_IsSuccessWithRebootLater()
        {
            // Exit code 3010 counts as success with a later reboot and is not kept as a WinAPI
            // code.
            _windows.ProcessExitCode = 3010;

            IOperationResult result = await RunAsync(DeviceOperationType.Installation, Bundle("GPU", InfA));

            AssertResult(result, OperationResult.Success, RebootType.RequiredLater, null);
        }

        [Fact]
        public async Task FailureCode_StopsAndIsReturnedAsWinApiCode()
        {
            // The first add-driver fails, so InfB is never added and the code is returned as
            // WinApiReturnCode.
            _windows.ProcessExitCode = 1072;

            IOperationResult result = await RunAsync(DeviceOperationType.Installation, Bundle("GPU", InfA), Bundle("Audio", InfB));

            Assert.Single(_windows.Started);
            AssertResult(result, OperationResult.Failure, RebootType.NotRequired, 1072);
        }

        [Fact]
        public async Task CancelExecution_StopsBeforeTheNextStepWithOperationCanceled()
        {
            using IBehaviourExecutor executor = CreateExecutor();
            // The fake cancels during the first pnputil run, so the second step never starts;
            // ThrowsAny also accepts subclasses such as TaskCanceledException.
            _windows.OnRun = executor.CancelExecution;

            await Assert.ThrowsAnyAsync<OperationCanceledException>(
                () => executor.ExecuteBehaviourAsync(new[] { Bundle("GPU", InfA), Bundle("Audio", InfB) }, DeviceOperationType.Installation));

            Assert.Single(_windows.Started);
        }
    }
}
