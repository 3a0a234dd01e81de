using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Services.ApplicationServices.SpecialModeServices.SpecialModeExecutor;
using Installer.Services.ApplicationServices.SpecialModeServices.SpecialModeFinder;
using Installer.Services.BehaviourExecutor;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors;
using Installer.Tests.App.Fakes;
using Xunit;
using OperationResult = Installer.Core.Models.Enums.OperationResult;

namespace Installer.Tests.App
{
    public class SpecialModesTests
    {
        private class FakeBundleCollector : IDeviceBundleCollector
        {
            private static AsyncLazy<ICollection<DeviceDataBundle>> None() => new AsyncLazy<ICollection<DeviceDataBundle>>(() => Task.FromResult<ICollection<DeviceDataBundle>>(new List<DeviceDataBundle>()));
            public AsyncLazy<ICollection<DeviceDataBundle>> DisplayAndOtherDevicesSupportedByInstaller { get; } = None();
            public AsyncLazy<ICollection<DeviceDataBundle>> DisplayAndAudioDevicesSupportedByInstaller { get; } = None();
            public AsyncLazy<ICollection<DeviceDataBundle>> IntelDisplayDevicesSupportedByInstallerWithDriversInUse { get; } = None();
            public AsyncLazy<ICollection<DeviceDataBundle>> AudioDevicesSupportedByInstallerWithDriverInUse { get; } = None();
            public void Reset() { }
        }

        private class FakeChecker : IPreInstallSilentModeChecker
        {
            public WinExitCodes? ExitCodeOnFailure { get; set; }
            public Task StartCheckingInSilentAsync(ICollection<DeviceDataBundle> devicesToCheck) => Task.CompletedTask;
        }

        private class FakeResult : IOperationResult
        {
            public OperationResult OperationResult { get; set; }
            public RebootType Reboot { get; set; }
        }

        private class FakeBehaviourExecutor : IBehaviourExecutor
        {
            public FakeResult Result { get; } = new FakeResult();
            public DeviceOperationType? RanOperation { get; private set; }
            public bool Disposed { get; private set; }

            public Task<IOperationResult> ExecuteBehaviourAsync(ICollection<DeviceDataBundle> devices, DeviceOperationType deviceOperationType)
            {
                RanOperation = deviceOperationType;
                return Task.FromResult<IOperationResult>(Result);
            }

            public void CancelExecution() { }
            public void Dispose() => Disposed = true;
        }

        private readonly FakeChecker _checker = new FakeChecker();
        private readonly FakeBehaviourExecutor _behaviourExecutor = new FakeBehaviourExecutor();
        private FakeWindows _windows;

        private Task RunAsync(params string[] args)
        {
            _windows = new FakeWindows(args);
            var executor = new SpecialModeExecutor(_windows, new FakeBundleCollector(), _checker, () => _behaviourExecutor, _windows);
            return executor.ExecuteAsync();
        }

        [Theory]
        [InlineData(true, "--silentMode")]
        [InlineData(true, "/silentFreshMode")]
        [InlineData(true, "/autoInstallMode", "Update=Initialize", "/unsigned")]
        [InlineData(true, "--autoInstallMode", "startover=completed")]
        [InlineData(true, "--autoInstallMode", "Uninstallation=Failed")]
        [InlineData(false, "--autoInstallMode", "Update=Later")]
        [InlineData(false, "--uninstall", "--passiveMode")]
        [InlineData(false)]
        public void Finder_WantsSpecialModeForSilentAndKnownAutoInstallValues(bool expected, params string[] args)
        {
            Assert.Equal(expected, new SpecialModeFinder(new FakeWindows(args)).IsAnySpecialModeToExecute());
        }

        [Theory]
        [InlineData("--silentMode", OperationResult.Success, RebootType.NotRequired, DeviceOperationType.Installation, WinExitCodes.Success)]
        [InlineData("--silentFreshMode", OperationResult.Success, RebootType.RequiredLater, DeviceOperationType.CleanInstall, WinExitCodes.RebootRequired)]
        [InlineData("--silentMode", OperationResult.Failure, RebootType.NotRequired, DeviceOperationType.Installation, WinExitCodes.Failure)]
        public async Task SilentRun_ClosesWithTheOperationResultCode(string mode, OperationResult result, RebootType reboot, DeviceOperationType expectedOperation, WinExitCodes expectedCode)
        {
            _behaviourExecutor.Result.OperationResult = result;
            _behaviourExecutor.Result.Reboot = reboot;

            await RunAsync(mode);

            Assert.Equal(expectedOperation, _behaviourExecutor.RanOperation);
            Assert.True(_behaviourExecutor.Disposed);
            Assert.Equal(new[] { expectedCode }, _windows.ExitCodes);
        }

        [Fact]
        public async Task SilentRun_FailedCheckClosesWithTheCheckersCodeWithoutRunning()
        {
            _checker.ExitCodeOnFailure = WinExitCodes.DriverDigitalSignatureMissing;

            await RunAsync("--silentMode");

            Assert.Null(_behaviourExecutor.RanOperation);
            Assert.Equal(new[] { WinExitCodes.DriverDigitalSignatureMissing }, _windows.ExitCodes);
        }

        [Theory]
        [InlineData("Update=Completed", WinExitCodes.Success)]
        [InlineData("StartOver=Failed", WinExitCodes.Failure)]
        public async Task Resume_EndedStageClosesWithItsCode(string value, WinExitCodes expectedCode)
        {
            await RunAsync("/autoInstallMode", value);

            Assert.Null(_behaviourExecutor.RanOperation);
            Assert.Equal(new[] { expectedCode }, _windows.ExitCodes);
        }
    }
}
