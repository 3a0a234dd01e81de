/*
 * Runs the special-mode finder and executor against a fake machine built from command-line
 * arguments, then checks which processes started, which exit codes were recorded and whether a
 * restart happened. The finder tests cover which arguments ask for a special mode. The executor
 * tests cover silent installs (result codes, the same-driver stop and extras) and resuming an
 * auto-install stage that has already ended.
 */
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Installer.Core.Models.Enums;
using Installer.Services.ApplicationServices.SpecialModeServices.SpecialModeExecutor;
using Installer.Services.ApplicationServices.SpecialModeServices.SpecialModeFinder;
using Installer.Tests.App.Fakes;
using Xunit;

namespace Installer.Tests.App
{
    /// <summary>
    /// The special modes through the program's container; only the machine is faked. The package's
    /// catalog is not signed, so the silent runs pass --unsigned.
    /// </summary>
    [Collection("Container")]
    public class SpecialModesTests
    {
        /// <summary>
        /// Casts to the concrete SpecialModeExecutor to call ExecuteAsync; the cast throws if the
        /// container maps the interface to another type.
        /// </summary>
        private static Task RunAsync(FakeWindows windows) => ((SpecialModeExecutor)windows.Build().Resolve<ISpecialModeExecutor>()).ExecuteAsync();

        /// <summary>
        /// A pnputil run is spotted by the substring in any started command line.
        /// </summary>
        private static bool RanPnpUtil(FakeWindows windows) => windows.Started.Any(s => s.Contains("pnputil"));

        /// <summary>
        /// Rows show that both "/" and "--" prefixes work and that auto-install values match
        /// regardless of case; Update=Later, and uninstall with passive mode, ask for no special
        /// mode.
        /// </summary>
        [Theory]
        [InlineData(true, "--silentMode")]
        [InlineData(true, "/autoInstallMode", "Update=Initialize", "/unsigned")]
        [InlineData(true, "--autoInstallMode", "startover=completed")]
        [InlineData(true, "--autoInstallMode", "Uninstallation=Failed")]
        [InlineData(false, "--autoInstallMode", "Update=Later")]
        [InlineData(false, "--uninstall", "--passiveMode")]
        public void Finder_WantsSpecialModeForSilentAndKnownAutoInstallValues(bool expected, params string[] args)
        {
            Assert.Equal(expected, new SpecialModeFinder(new FakeWindows(args)).IsAnySpecialModeToExecute());
        }

        /// <summary>
        /// 3010 becomes RebootRequired without a restart; with --rebootRequired the machine
        /// restarts whether pnputil fails or succeeds.
        /// </summary>
        [Theory]
        [InlineData(3010, WinExitCodes.RebootRequired, false, "--silentFreshMode", "--unsigned")]
        [InlineData(1072, WinExitCodes.Failure, true, "--silentMode", "--unsigned", "--rebootRequired")]
        [InlineData(0, WinExitCodes.Success, true, "--silentMode", "--unsigned", "--rebootRequired")]
        public async Task SilentRun_ClosesWithTheDriverResultCode(int pnpUtilCode, WinExitCodes expectedCode, bool restart, params string[] args)
        {
            var windows = new FakeWindows(args) { ProcessExitCode = pnpUtilCode };

            await RunAsync(windows);

            Assert.True(RanPnpUtil(windows));
            // Exactly one exit code is recorded per run.
            Assert.Equal(new[] { expectedCode }, windows.ExitCodes);
            Assert.Equal(restart, windows.Restarted);
        }

        [Theory]
        [InlineData(WinExitCodes.Failure, false, "--silentMode", "--unsigned")]
        [InlineData(WinExitCodes.Failure, false, "--silentMode", "--unsigned", "--rebootRequired")]
        [InlineData(WinExitCodes.Success, true, "--silentMode", "--unsigned", "--overwrite")]
        public async Task SilentInstall_TheSameDriverInUseStopsItUnlessOverwrite(WinExitCodes expectedCode, bool runs, params string[] args)
        {
            // The same vendor's driver is already in use: without --overwrite pnputil never runs,
            // the run fails and no restart follows even with --rebootRequired.
            var windows = new FakeWindows(args) { InUse = FakeWindows.Inf("Vendor") };

            await RunAsync(windows);

            Assert.Equal(runs, RanPnpUtil(windows));
            Assert.Equal(new[] { expectedCode }, windows.ExitCodes);
            Assert.False(windows.Restarted);
        }

        [Theory]
        [InlineData(true, "--silentMode", "--unsigned")]
        [InlineData(false, "--silentMode", "--unsigned", "--noExtras")]
        [InlineData(false, "--silentFreshMode", "--unsigned")]
        public async Task SilentRun_InstallsTheExtrasThatMayBeInstalledSilentlyOnlyForAPlainInstall(bool extras, params string[] args)
        {
            var windows = new FakeWindows(args);

            await RunAsync(windows);

            // Extras are expected only for --silentMode without --noExtras, in this order;
            // --silentFreshMode starts none.
            string[] expected = extras
                ? new[] { $"{FakeWindows.IdsaExe} {Constants.IdsaInstallParam}", $"msiexec /i \"{FakeWindows.IgccNextMsi}\" /qn /norestart" }
                : new string[0];
            Assert.Equal(expected, windows.Started.Where(s => !s.Contains("pnputil")));
            Assert.Equal(new[] { WinExitCodes.Success }, windows.ExitCodes);
            Assert.False(windows.Restarted);
        }

        [Theory]
        [InlineData("Update=Completed", WinExitCodes.Success)]
        [InlineData("StartOver=Failed", WinExitCodes.Failure)]
        public async Task Resume_EndedStageClosesWithItsCode(string value, WinExitCodes expectedCode)
        {
            // Resuming a stage that has ended runs no pnputil; Completed closes with Success,
            // Failed with Failure.
            var windows = new FakeWindows("/autoInstallMode", value);

            await RunAsync(windows);

            Assert.False(RanPnpUtil(windows));
            Assert.Equal(new[] { expectedCode }, windows.ExitCodes);
        }
    }
}
