using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Services.Locators.ExtrasLocator;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.DeviceCorruptionChecker.Validators;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.PlatformPreparationChecker.Helpers;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.PlatformPreparationChecker.Validators;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Helpers;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Protectors;
using Installer.Tests.App.Fakes;
using Installer.ViewModels.InstallerStages;
using Xunit;

namespace Installer.Tests.App
{
    public class PreChecksTests : IDisposable
    {
        private readonly DirectoryInfo _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "prechecks-" + Guid.NewGuid()));

        public void Dispose() => _folder.Delete(true);

        private class FakeCollector : IDeviceBundleCollector
        {
            private readonly AsyncLazy<ICollection<DeviceDataBundle>> _devices;
            public FakeCollector(params DeviceDataBundle[] devices) => _devices = new AsyncLazy<ICollection<DeviceDataBundle>>(() => Task.FromResult<ICollection<DeviceDataBundle>>(devices));
            public AsyncLazy<ICollection<DeviceDataBundle>> DisplayAndOtherDevicesSupportedByInstaller => _devices;
            public AsyncLazy<ICollection<DeviceDataBundle>> DisplayAndAudioDevicesSupportedByInstaller => _devices;
            public AsyncLazy<ICollection<DeviceDataBundle>> IntelDisplayDevicesSupportedByInstallerWithDriversInUse => _devices;
            public AsyncLazy<ICollection<DeviceDataBundle>> AudioDevicesSupportedByInstallerWithDriverInUse => _devices;
            public void Reset() { }
        }

        private class FakeVerifier : IFileSignatureVerifier
        {
            public bool IsSigned(string filePath) => !filePath.Contains("unsigned");
        }

        private class FakeExtrasLocator : IExtrasLocator
        {
            public DirectoryInfo Directory { get; set; }
            public DirectoryInfo LocateExtrasDirectory() => Directory;
        }

        private class FakeFreeSpace : IFreeDiskSpaceReader
        {
            public long Bytes { get; set; }
            public long GetSystemDriveFreeSpace() => Bytes;
        }

        private class FakeValidator : IPlatformValidator
        {
            public bool Prepared { get; set; }
            public int Runs { get; private set; }
            public ErrorStageViewModel ViewModelOnFailure => null;
            public WinExitCodes ExitCodeOnError => WinExitCodes.Failure;
            public Task<bool> IsPlatformPreparedAsync(ICollection<DeviceDataBundle> devicesData) { Runs++; return Task.FromResult(Prepared); }
        }

        private class FakeProtector : IWarningPreInstallProtector
        {
            public FakeProtector(HandledExceptionType type, WinExitCodes code, bool broken) { ExceptionTypeWhenCannotContinue = type; ExitCodeWhenError = code; Broken = broken; }
            public bool Broken { get; }
            public int Runs { get; private set; }
            public HandledExceptionType ExceptionTypeWhenCannotContinue { get; }
            public WinExitCodes ExitCodeWhenError { get; }
            public Task<bool> IsProtectionBrokenAsync(ICollection<DeviceDataBundle> deviceToCheck) { Runs++; return Task.FromResult(Broken); }
            public PreProtectionBrokenModel CreateProtectorModel() => null;
        }

        private class FakeRebootReader : IRebootPendingReader
        {
            public int Runs;
            public bool IsRebootPending() { Runs++; return true; }
        }

        private class FakeDialog : IProtectorDialogDisplayer
        {
            public int Shown { get; private set; }
            public bool AskToContinue(PreProtectionBrokenModel model) { Shown++; return true; }
        }

        private class FakeDeviceValidator : IDeviceValidator
        {
            public DeviceCorruptionType DeviceCorruptionType => DeviceCorruptionType.DeviceProblem;
            public Task<bool> IsDeviceCorruptedAsync() => Task.FromResult(true);
        }

        private static DisplayInfFile Inf(string path, int destinationDirId, string catalog = null) =>
            new DisplayInfFile(path, null, "Display", "Vendor", new Version(1, 0), catalog,
                new Dictionary<string, string>(), new[] { destinationDirId });

        private static DeviceDataBundle Bundle(IInfFile package, IInfFile inUse = null, uint problemCode = 0) =>
            new DeviceDataBundle(new Device("Display adapter", null, Array.Empty<string>(), "Display", problemCode), package, inUse);

        private const int Dch = 13;
        private const int Legacy = 11;

        [Fact]
        public async Task FreeDiskSpace_NeedsTheInfFolderSizePlusTheBuffer()
        {
            File.WriteAllBytes(Path.Combine(_folder.FullName, "driver.bin"), new byte[1024 * 1024]);
            var devices = new[] { Bundle(Inf(Path.Combine(_folder.FullName, "a.inf"), Dch)), Bundle(Inf(Path.Combine(_folder.FullName, "b.inf"), Dch)) };
            var freeSpace = new FakeFreeSpace { Bytes = 500L * 1024 * 1024 };
            var validator = new FreeDiskSpaceValidator(new DriverInstallSizeCounter(), new BytesToMegaBytesConverter(), freeSpace);

            Assert.False(await validator.IsPlatformPreparedAsync(devices));
            freeSpace.Bytes = 501L * 1024 * 1024;
            Assert.True(await validator.IsPlatformPreparedAsync(devices));
        }

        [Fact]
        public async Task DeviceProblem_IsAProblemCode()
        {
            Assert.True(await new DeviceProblemValidator(new FakeCollector(Bundle(null), Bundle(null, problemCode: 43))).IsDeviceCorruptedAsync());
            Assert.False(await new DeviceProblemValidator(new FakeCollector(Bundle(null))).IsDeviceCorruptedAsync());
        }

        [Fact]
        public async Task DriverMissing_IsADisplayDeviceWithoutInfInUse()
        {
            Assert.True(await new DriverMissingValidator(new FakeCollector(Bundle(Inf("a.inf", Dch)))).IsDeviceCorruptedAsync());
            Assert.False(await new DriverMissingValidator(new FakeCollector(Bundle(Inf("a.inf", Dch), Inf("oem1.inf", Dch)))).IsDeviceCorruptedAsync());
        }

        [Fact]
        public async Task DriverTypeDowngrade_IsALegacyInfOverADchDriverInUse()
        {
            var protector = new DriverTypeDowngradeProtector();
            Assert.True(await protector.IsProtectionBrokenAsync(new[] { Bundle(Inf("a.inf", Legacy), Inf("oem1.inf", Dch)) }));
            Assert.False(await protector.IsProtectionBrokenAsync(new[] { Bundle(Inf("a.inf", Dch), Inf("oem1.inf", Dch)) }));
        }

        [Fact]
        public async Task DriverSignature_NeedsASignedCatalogUnlessUnsigned()
        {
            string catalog = Path.Combine(_folder.FullName, "unsigned.cat");
            File.WriteAllText(catalog, string.Empty);
            var devices = new[] { Bundle(Inf("a.inf", Dch, catalog)) };

            Assert.True(await new DriverSignatureProtector(new FakeWindows(), new FakeVerifier()).IsProtectionBrokenAsync(devices));
            Assert.False(await new DriverSignatureProtector(new FakeWindows("--unsigned"), new FakeVerifier()).IsProtectionBrokenAsync(devices));
        }

        [Fact]
        public async Task ExtrasSignature_NeedsSignedInstallersUnlessNoExtras()
        {
            File.WriteAllText(Path.Combine(_folder.FullName, "unsigned-setup.exe"), string.Empty);
            var locator = new FakeExtrasLocator { Directory = _folder };

            Assert.True(await new ExtrasSignatureProtector(new FakeWindows(), locator, new FakeVerifier()).IsProtectionBrokenAsync(Array.Empty<DeviceDataBundle>()));
            Assert.False(await new ExtrasSignatureProtector(new FakeWindows("--noExtras"), locator, new FakeVerifier()).IsProtectionBrokenAsync(Array.Empty<DeviceDataBundle>()));
        }

        [Fact]
        public async Task SilentChecker_StopsOnTheFirstFailure_APendingRebootBeforeAnUnsignedDriver()
        {
            var validator = new FakeValidator { Prepared = true };
            var rebootPending = new FakeRebootReader();
            var signature = new FakeProtector(HandledExceptionType.DriverDigitalSignatureMissing, WinExitCodes.DriverDigitalSignatureMissing, true);
            var checker = new PreInstallSilentModeChecker(new[] { validator },
                new WarningPreInstallationProtector(new IWarningPreInstallProtector[] { new PendingRebootProtector(rebootPending), signature }));

            await checker.StartCheckingInSilentAsync(Array.Empty<DeviceDataBundle>());
            Assert.Equal(WinExitCodes.RebootRequired, checker.ExitCodeOnFailure);

            validator.Prepared = false;
            await checker.StartCheckingInSilentAsync(Array.Empty<DeviceDataBundle>());
            Assert.Equal(WinExitCodes.Failure, checker.ExitCodeOnFailure);
            Assert.Equal(1, rebootPending.Runs);
        }

        [Fact]
        public async Task UiChecker_StopsOnTheFirstFailedPlatformValidator()
        {
            var failing = new FakeValidator { Prepared = false };
            var next = new FakeValidator { Prepared = true };
            var protector = new FakeProtector(HandledExceptionType.RebootRequired, WinExitCodes.RebootRequired, true);
            var dialog = new FakeDialog();
            var checker = new PreInstallUiModeChecker(new[] { failing, next }, new WarningPreInstallationProtector(new[] { protector }), new[] { new FakeDeviceValidator() }, dialog);

            await checker.StartCheckingWithUIAsync(Array.Empty<DeviceDataBundle>());

            Assert.Equal(0, next.Runs + protector.Runs + dialog.Shown);
            Assert.False(checker.IsAnyDeviceCorrupted);
        }

        [Fact]
        public async Task UiChecker_ReportsCorruptionWhenTheUserContinuesPastWarnings()
        {
            var protector = new FakeProtector(HandledExceptionType.RebootRequired, WinExitCodes.RebootRequired, true);
            var dialog = new FakeDialog();
            var checker = new PreInstallUiModeChecker(new[] { new FakeValidator { Prepared = true } }, new WarningPreInstallationProtector(new[] { protector }), new[] { new FakeDeviceValidator() }, dialog);

            await checker.StartCheckingWithUIAsync(Array.Empty<DeviceDataBundle>());

            Assert.Equal(1, dialog.Shown);
            Assert.Null(checker.ViewModelOnFailure);
            Assert.True(checker.IsAnyDeviceCorrupted);
        }
    }
}
