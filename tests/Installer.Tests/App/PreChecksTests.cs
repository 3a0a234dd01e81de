/*
 * Tests the pre-install validators and protectors against a fake machine, resolving some from the
 * container and constructing others directly with the fake passed for each dependency. Each test
 * instance makes a uniquely named temp folder for files whose size or signature matters, and
 * Dispose removes it recursively. INFs are display INFs with a single destination directory id,
 * Dch or Legacy, which is what the driver-type check compares. The checker tests rerun one
 * checker, clearing a single fake condition between runs, to show which failure is reported first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.PlatformPreparationChecker.Validators;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Protectors;
using Installer.Tests.App.Fakes;
using Installer.ViewModels.InstallerStages;
using Xunit;

namespace Installer.Tests.App
{
    /// <summary>
    /// The pre-install checks as the container builds them; only the machine is faked.
    /// </summary>
    [Collection("Container")]
    public class PreChecksTests : IDisposable
    {
        /// <summary>
        /// Destination directory ids given to the INFs; the downgrade check compares the package
        /// INF's id with the in-use INF's id.
        /// </summary>
        private const int Dch = 13;
        private const int Legacy = 11;

        /// <summary>
        /// The GUID keeps each test's folder apart from every other test's and from leftovers of
        /// earlier runs.
        /// </summary>
        private readonly DirectoryInfo _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "prechecks-" + Guid.NewGuid()));
        private readonly FakeWindows _windows = new FakeWindows();

        public void Dispose() => _folder.Delete(true);

        /// <summary>
        /// A null catalog means the INF names no catalog file.
        /// </summary>
        private static DisplayInfFile Inf(string path, int destinationDirId, string catalog = null) =>
            new DisplayInfFile(path, null, "Display", "Vendor", new Version(1, 0), catalog,
                new Dictionary<string, string>(), new[] { destinationDirId });

        /// <summary>
        /// Every bundle uses the fake's GPU; a null inUse means the device runs no driver.
        /// </summary>
        private DeviceDataBundle Bundle(IInfFile package, IInfFile inUse = null) => new DeviceDataBundle(_windows.Gpu, package, inUse);

        [Fact]
        public async Task FreeDiskSpace_NeedsTheInfFolderSizePlusTheBuffer()
        {
            // The folder holds a single 1 MiB file, and both INFs point into it; the .inf files
            // themselves are never written.
            File.WriteAllBytes(Path.Combine(_folder.FullName, "driver.bin"), new byte[1024 * 1024]);
            var devices = new[] { Bundle(Inf(Path.Combine(_folder.FullName, "a.inf"), Dch)), Bundle(Inf(Path.Combine(_folder.FullName, "b.inf"), Dch)) };
            // Single fails unless exactly one FreeDiskSpaceValidator is registered.
            var validator = _windows.Build().Resolve<IEnumerable<IPlatformValidator>>().OfType<FreeDiskSpaceValidator>().Single();

            // With the 1 MiB folder, 500 MiB free fails and 501 MiB passes, so the required space
            // lies above 500 MiB and at most 501 MiB.
            _windows.FreeSpace = 500L * 1024 * 1024;
            Assert.False(await validator.IsPlatformPreparedAsync(devices));
            _windows.FreeSpace = 501L * 1024 * 1024;
            Assert.True(await validator.IsPlatformPreparedAsync(devices));
        }

        [Fact]
        public async Task DriverTypeDowngrade_IsALegacyInfOverADchDriverInUse()
        {
            // A Legacy package INF over a Dch driver in use breaks the protection; Dch over Dch
            // does not.
            var protector = new DriverTypeDowngradeProtector();
            Assert.True(await protector.IsProtectionBrokenAsync(new[] { Bundle(Inf("a.inf", Legacy), Inf("oem1.inf", Dch)) }));
            Assert.False(await protector.IsProtectionBrokenAsync(new[] { Bundle(Inf("a.inf", Dch), Inf("oem1.inf", Dch)) }));
        }

        [Fact]
        public async Task DriverSignature_NeedsASignedCatalogUnlessUnsigned()
        {
            // The catalog file exists but is empty, and the fake reports it as unsigned; only the
            // run with --unsigned lets it pass.
            string catalog = Path.Combine(_folder.FullName, "driver.cat");
            File.WriteAllText(catalog, string.Empty);
            var devices = new[] { Bundle(Inf("a.inf", Dch, catalog)) };
            var unsigned = new FakeWindows("--unsigned") { Signed = false };
            _windows.Signed = false;

            Assert.True(await new DriverSignatureProtector(_windows, _windows).IsProtectionBrokenAsync(devices));
            Assert.False(await new DriverSignatureProtector(unsigned, unsigned).IsProtectionBrokenAsync(devices));
        }

        [Fact]
        public async Task ExtrasSignature_NeedsSignedInstallersUnlessNoExtras()
        {
            // The extras folder holds an unsigned setup.exe; with --noExtras the same folder and
            // the same unsigned fake do not break the protection.
            File.WriteAllText(Path.Combine(_folder.FullName, "setup.exe"), string.Empty);
            var noExtras = new FakeWindows("--noExtras") { Signed = false, ExtrasDirectory = _folder };
            _windows.Signed = false;
            _windows.ExtrasDirectory = _folder;

            Assert.True(await new ExtrasSignatureProtector(_windows, _windows, _windows).IsProtectionBrokenAsync(Array.Empty<DeviceDataBundle>()));
            Assert.False(await new ExtrasSignatureProtector(noExtras, noExtras, noExtras).IsProtectionBrokenAsync(Array.Empty<DeviceDataBundle>()));
        }

        [Fact]
        public async Task SilentChecker_StopsOnTheFirstFailure_FreeSpaceThenAPendingRebootThenAnUnsignedDriver()
        {
            var checker = _windows.Build().Resolve<IPreInstallSilentModeChecker>();
            var devices = new[] { Bundle(Inf(Path.Combine(_folder.FullName, "a.inf"), Dch)) };
            // Free space and a pending reboot both fail, and Failure is reported, so the disk
            // check runs before the reboot check.
            _windows.FreeSpace = 0;
            _windows.RebootPending = true;

            await checker.StartCheckingInSilentAsync(devices);
            Assert.Equal(WinExitCodes.Failure, checker.ExitCodeOnFailure);

            // Once space is plentiful, the pending reboot is the first failure.
            _windows.FreeSpace = long.MaxValue;
            await checker.StartCheckingInSilentAsync(devices);
            Assert.Equal(WinExitCodes.RebootRequired, checker.ExitCodeOnFailure);

            // With both cleared, the package INF (no catalog, no --unsigned) fails its signature
            // check.
            _windows.RebootPending = false;
            await checker.StartCheckingInSilentAsync(devices);
            Assert.Equal(WinExitCodes.DriverDigitalSignatureMissing, checker.ExitCodeOnFailure);
        }

        [Fact]
        public async Task UiChecker_StopsOnAFailedValidatorWithoutAskingAndOnADeclinedWarning()
        {
            var checker = _windows.Build().Resolve<IPreInstallUiModeChecker>();
            var devices = new[] { Bundle(Inf(Path.Combine(_folder.FullName, "a.inf"), Dch)) };
            // The warning dialog, when shown, is declined.
            _windows.FreeSpace = 0;
            _windows.RebootPending = true;
            _windows.ContinuePastWarnings = false;

            // The free-space failure ends the check before any dialog is shown.
            await checker.StartCheckingWithUIAsync(devices);
            Assert.Equal(Lang.ExceptionView_InstallationFailedHeader, Assert.IsType<ErrorStageViewModel>(checker.ViewModelOnFailure).Header);
            Assert.Equal(0, _windows.DialogsShown);

            // The pending reboot shows one dialog; once it is declined, the reboot-required error
            // stage is returned.
            _windows.FreeSpace = long.MaxValue;
            await checker.StartCheckingWithUIAsync(devices);
            Assert.Equal(Lang.ExceptionView_RebootRequiredHeader, Assert.IsType<ErrorStageViewModel>(checker.ViewModelOnFailure).Header);
            Assert.Equal(1, _windows.DialogsShown);
        }
    }
}
