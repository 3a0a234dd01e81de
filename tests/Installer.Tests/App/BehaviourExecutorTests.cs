using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;
using Installer.Core.Services.GeneralHelpers.SystemHelpers;
using Installer.Core.Services.LoggingServices;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Core.Utilities.Logging;
using Installer.Services.BehaviourExecutor;
using Xunit;
using OperationResult = Installer.Core.Models.Enums.OperationResult;

namespace Installer.Tests.App
{
    public class BehaviourExecutorTests
    {
        private const string InfA = @"C:\pkg\a.inf";
        private const string InfB = @"C:\pkg\b.inf";

        private class FakeProcessWrappers : IProcessWrappers
        {
            public List<string> Calls { get; } = new List<string>();
            public int ExitCode { get; set; }
            public Action OnRun { get; set; }

            public Process StartProcess(ProcessStartInfo startInfo) => null;

            public ProcessRunResult Run(string fileName, string arguments)
            {
                Calls.Add(arguments);
                OnRun?.Invoke();
                return new ProcessRunResult(ExitCode, string.Empty);
            }
        }

        private class FakeDetailsLogger : IInstallationDetailsLogger
        {
            public List<string> Lines { get; } = new List<string>();
            public void RegisterObserver(ILoggerObserver observer) { }
            public void Log(string message) => Lines.Add(message);
        }

        private readonly FakeProcessWrappers _process = new FakeProcessWrappers();
        private readonly FakeDetailsLogger _details = new FakeDetailsLogger();

        private static DeviceDataBundle Bundle(string name, string packageInf, string publishedNameInUse = null)
        {
            return new DeviceDataBundle(new Device(name, null, Array.Empty<string>(), "Display", 0),
                                        packageInf == null ? null : Inf(packageInf, null),
                                        Inf(@"C:\Windows\INF\x.inf", publishedNameInUse));
        }

        private static InfFile Inf(string fullPath, string publishedName)
        {
            return new InfFile(fullPath, publishedName, "Display", "Example", new Version(1, 0), null, new Dictionary<string, string>());
        }

        private Task<IOperationResult> RunAsync(DeviceOperationType type, params DeviceDataBundle[] devices)
        {
            var executor = new BehaviourExecutor(_process, _details);
            return executor.ExecuteBehaviourAsync(devices, type);
        }

        private static void AssertResult(IOperationResult result, OperationResult expected, RebootType reboot, int? code)
        {
            var driverResult = Assert.IsType<DriverResult>(result);
            Assert.Equal(expected, driverResult.OperationResult);
            Assert.Equal(reboot, driverResult.Reboot);
            Assert.Equal(code, driverResult.WinApiReturnCode);
        }

        [Theory]
        [InlineData(DeviceOperationType.Installation)]
        [InlineData(DeviceOperationType.Repair)]
        public async Task InstallAndRepair_InstallEachDistinctPackageInfOnce(DeviceOperationType type)
        {
            IOperationResult result = await RunAsync(type,
                Bundle("GPU 1", InfA), Bundle("GPU 2", InfA), Bundle("Audio", InfB), Bundle("Other", null));

            Assert.Equal(new[] { $"/add-driver \"{InfA}\" /install", $"/add-driver \"{InfB}\" /install" }, _process.Calls);
            AssertResult(result, OperationResult.Success, RebootType.NotRequired, null);
            Assert.Equal(2, _details.Lines.Count);
        }

        [Fact]
        public async Task CleanInstall_RemovesThePackageInUseThenInstalls()
        {
            IOperationResult result = await RunAsync(DeviceOperationType.CleanInstall, Bundle("GPU", InfA, "oem5.inf"));

            Assert.Equal(new[] { "/delete-driver oem5.inf /uninstall /force", $"/add-driver \"{InfA}\" /install" }, _process.Calls);
            AssertResult(result, OperationResult.Success, RebootType.NotRequired, null);
        }

        [Fact]
        public async Task Uninstall_RemovesEachPackageInUseOnceAndSkipsInboxDrivers()
        {
            IOperationResult result = await RunAsync(DeviceOperationType.Uninstall,
                Bundle("GPU 1", InfA, "oem5.inf"), Bundle("GPU 2", InfA, "OEM5.INF"), Bundle("Basic", null, null));

            Assert.Equal(new[] { "/delete-driver oem5.inf /uninstall /force" }, _process.Calls);
            AssertResult(result, OperationResult.Success, RebootType.NotRequired, null);
        }

        [Fact]
        public async Task NoMatchingInf_ReturnsNoDeviceForDriverWithoutRunningTheTool()
        {
            IOperationResult result = await RunAsync(DeviceOperationType.Installation, Bundle("Other", null, "oem5.inf"));

            Assert.Empty(_process.Calls);
            AssertResult(result, OperationResult.NoDeviceForDriver, RebootType.NotRequired, null);
        }

        [Fact]
        public async Task RebootRequiredCode_IsSuccessWithRebootLater()
        {
            _process.ExitCode = 3010;

            IOperationResult result = await RunAsync(DeviceOperationType.Installation, Bundle("GPU", InfA));

            AssertResult(result, OperationResult.Success, RebootType.RequiredLater, null);
        }

        [Fact]
        public async Task FailureCode_StopsAndIsReturnedAsWinApiCode()
        {
            _process.ExitCode = 1072;

            IOperationResult result = await RunAsync(DeviceOperationType.Installation, Bundle("GPU", InfA), Bundle("Audio", InfB));

            Assert.Single(_process.Calls);
            AssertResult(result, OperationResult.Failure, RebootType.NotRequired, 1072);
        }

        [Fact]
        public async Task CancelExecution_StopsBeforeTheNextStepWithOperationCanceled()
        {
            using var executor = new BehaviourExecutor(_process, _details);
            _process.OnRun = executor.CancelExecution;

            await Assert.ThrowsAnyAsync<OperationCanceledException>(
                () => executor.ExecuteBehaviourAsync(new[] { Bundle("GPU", InfA), Bundle("Audio", InfB) }, DeviceOperationType.Installation));

            Assert.Single(_process.Calls);
        }
    }
}
