/*
 * Fakes the machine for the app tests. One object implements every Windows-facing interface,
 * holding the devices, INFs, extras files, version data and flags the tests set. It also records
 * the launches, exit codes, consent answers and dialogs the tests read back. Build hands this
 * instance to the program's container for all its interfaces, so every resolved service that
 * touches the system lands here while the rest stays real. The core tests pass the same object
 * straight into a constructor, once for each interface it needs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Installer.Core.Models.Enums;
using Installer.Core.Services.AppRunner;
using Installer.Core.Services.Collectors.DeviceCollector;
using Installer.Core.Services.Collectors.DriverCollector;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Services.GeneralHelpers.DirectoryHelpers.DirectoryWrappers;
using Installer.Core.Services.GeneralHelpers.FileHelpers.FileWrappers;
using Installer.Core.Services.GeneralHelpers.SystemHelpers;
using Installer.Core.Services.Locators.ExtrasLocator;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Core.Services.SystemHelpers.MediaPlayerExistenceChecker;
using Installer.Core.WindowsApi.MsiApi;
using Installer.Models.InstallationStages;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.GroupsHelpers.PerfLogGroupMemberAdder;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CommonInternetStatus;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;
using Installer.Services.UserInterfaceServices.Helpers;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.PlatformPreparationChecker.Helpers;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Helpers;

namespace Installer.Tests.App.Fakes
{
    /// <summary>
    /// Stands in for the machine: every Windows-facing interface the tests reach, with state the tests
    /// set and calls they read. <see cref="Build"/> makes the application's own container with these
    /// registered last, so the rest of the graph is the program's own code.
    /// </summary>
    public class FakeWindows : IDevicesCollector, IDriverStoreDriverCollector, IInfFilesReader, IExtrasLocator, IDirectoryWrappers,
        IFileWrappers, IMsiApi, IProcessWrappers, IAppRunner, IMediaPlayerExistenceChecker, IArgsParserService, IAppCloser,
        IIcipConsentRegKeyChecker, IIcipConsentRegKeySetter, ICommonInternetStatus, IPerfLogGroupMembersManager,
        ISystemStartupConfigurator, IRebootPendingReader, IFileSignatureVerifier, IFreeDiskSpaceReader, IProtectorDialogDisplayer,
        IBrowserLinkOpener
    {
        /// <summary>
        /// The extras paths all sit under one folder; the assistant's file name comes from the
        /// program's own constant, so searches by that name find it.
        /// </summary>
        public const string ExtrasFolder = "/extras";
        public const string IgccNextMsi = "/extras/control/control.msi";
        public static readonly string IdsaExe = "/extras/assist/" + Constants.IdsaFileName;
        public const string EgMsi = "/extras/eg/eg.msi";
        public const string IdcaMsi = "/extras/agent/agent.msi";

        /// <summary>
        /// Only the three msi paths have upgrade codes; GetUpgradeCode answers null for any other
        /// path, including the assistant's exe.
        /// </summary>
        private static readonly IDictionary<string, string> UpgradeCodes = new Dictionary<string, string>
        {
            [IgccNextMsi] = Constants.IgccNextMsiInstallerUpgradeCode,
            [EgMsi] = Constants.EnduranceGamingUpgradeCode,
            [IdcaMsi] = Constants.IdcaUpgradeCode
        };

        /// <summary>
        /// The switches are parsed once here by the program's own parser and exposed as
        /// ParsedSwitches. A test picks a command line by passing arguments to the constructor, as
        /// the stage tests do with --uninstall or --overwrite.
        /// </summary>
        public FakeWindows(params string[] args)
        {
            ParsedSwitches = ArgsParserService.Parse(args);
        }

        /// <summary>
        /// The present devices: by default one display device of a core family that supports every
        /// extra, matched by the package's display INF. InfInUse holds, by instance ID, the INF a
        /// device's driver comes from now (none: no driver yet); InUse is the display device's.
        /// </summary>
        public List<IDevice> Devices { get; } = new List<IDevice> { Display(0) };
        /// <summary>
        /// Gpu reads the first entry each time, so replacing Devices[0] with a device of another
        /// problem code changes it too.
        /// </summary>
        public IDevice Gpu => Devices[0];
        public List<IInfFile> PackageInfs { get; } = new List<IInfFile> { Inf("Vendor") };
        public IInfFile PackageInf => PackageInfs[0];
        /// <summary>
        /// Keys are instance IDs compared ignoring case; a missing key and a stored null both read
        /// as no driver.
        /// </summary>
        public Dictionary<string, IInfFile> InfInUse { get; } = new Dictionary<string, IInfFile>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Setting InUse to null stores a null entry for the display device, which both this getter
        /// and GetInfUsedByDevice answer as null.
        /// </summary>
        public IInfFile InUse { get => InfInUse.GetValueOrDefault(GpuId); set => InfInUse[GpuId] = value; }
        /// <summary>
        /// Counts calls to GetPresentDevices, so tests can see whether a collector enumerated again
        /// or reused a cached result.
        /// </summary>
        public int Enumerations { get; private set; }
        /// <summary>
        /// GetFiles returns matches in this order, and the extras test searches these paths with
        /// First.
        /// </summary>
        public List<string> ExtrasFiles { get; } = new List<string> { IgccNextMsi, IdsaExe, EgMsi, IdcaMsi };
        public DirectoryInfo ExtrasDirectory { get; set; } = new DirectoryInfo(ExtrasFolder);
        public Version FileVersion { get; set; } = new Version(1, 0);
        public string MsiVersion { get; set; } = "1.0.0";
        public int ProcessExitCode { get; set; }
        public Action OnRun { get; set; }
        public bool Restarted { get; private set; }
        public bool RebootPending { get; set; }
        public bool Signed { get; set; } = true;
        public long FreeSpace { get; set; } = long.MaxValue;
        public bool ContinuePastWarnings { get; set; } = true;
        public int DialogsShown { get; private set; }
        public bool ConsentAccepted { get; set; }
        public List<bool> ConsentAnswers { get; } = new List<bool>();
        public List<string> Started { get; } = new List<string>();
        public List<WinExitCodes> ExitCodes { get; } = new List<WinExitCodes>();

        public ParsedSwitches ParsedSwitches { get; }

        public const string GpuId = "PCI\\GPU";

        /// <summary>
        /// Every display device built here has the same instance ID and the one hardware ID the
        /// package INF maps, so only the problem code differs.
        /// </summary>
        public static IDevice Display(uint problemCode) => new Device("Display adapter", GpuId, new[] { "ID_XE_HPG" }, "Display", problemCode);

        /// <summary>
        /// The INF has the Display class and maps the display hardware ID to an install section.
        /// Only the provider varies, which the stage tests use to put the vendor's driver in use or
        /// not.
        /// </summary>
        public static IInfFile Inf(string provider) =>
            new DisplayInfFile("/pkg/display.inf", null, "Display", provider, new Version(1, 0), null,
                new Dictionary<string, string> { ["ID_XE_HPG"] = "Install_Xe_HPG" }, new List<int> { 13 });

        public IContainer Build()
        {
            // Autofac resolves a service to its last registration, so registering the fake after
            // the program's own makes every interface here resolve to this object.
            return ContainerConfig.Configure(builder => builder.RegisterInstance(this).AsImplementedInterfaces());
        }

        /// <summary>
        /// Returns a copy, so changing Devices later doesn't alter a list a collector already
        /// holds; each call adds one to Enumerations.
        /// </summary>
        public ICollection<IDevice> GetPresentDevices() { Enumerations++; return new List<IDevice>(Devices); }
        public IInfFile GetInfUsedByDevice(IDevice device) => InfInUse.GetValueOrDefault(device.InstanceId);
        /// <summary>
        /// Reset has nothing to clear, since every answer is read from current state.
        /// </summary>
        public void Reset() { }
        public ICollection<IInfFile> GetPackageInfFiles() => PackageInfs;

        public DirectoryInfo LocateExtrasDirectory() => ExtrasDirectory;

        /// <summary>
        /// The path and search option are ignored. The "*.msi" pattern returns every path ending in
        /// .msi, compared case-sensitively, and any other pattern returns the paths whose file name
        /// equals it exactly. For "*.msi" that gives control.msi, eg.msi and agent.msi in list
        /// order.
        /// </summary>
        public string[] GetFiles(string path, string searchPattern, SearchOption searchOption) =>
            ExtrasFiles.Where(f => searchPattern == "*.msi" ? f.EndsWith(".msi", StringComparison.Ordinal) : Path.GetFileName(f) == searchPattern).ToArray();

        public Version GetFileVersion(string path) => FileVersion;
        public string GetUpgradeCode(string msiPath) => UpgradeCodes.TryGetValue(msiPath, out var code) ? code : null;
        public string GetVersionInfo(string msiPath) => MsiVersion;
        /// <summary>
        /// Every upgrade code reads as having no installed version.
        /// </summary>
        public string GetInstalledVersion(string upgradeCode) => null;

        /// <summary>
        /// Records "file arguments" and hands back a finished process that succeeded.
        /// </summary>
        public Process StartProcess(ProcessStartInfo startInfo)
        {
            // Started is locked because launches may come from more than one thread; Trim drops
            // the trailing space when there are no arguments.
            lock (Started)
            {
                Started.Add($"{startInfo.FileName} {startInfo.Arguments}".Trim());
            }

            // A real process is returned so callers that wait on it or read its exit code have
            // one; the recorded command line itself is never run.
            return Process.Start(new ProcessStartInfo("true") { UseShellExecute = false });
        }

        /// <summary>
        /// Records "file arguments", runs OnRun and answers ProcessExitCode.
        /// </summary>
        public ProcessRunResult Run(string fileName, string arguments)
        {
            lock (Started)
            {
                Started.Add($"{fileName} {arguments}");
            }

            // OnRun runs after the launch is recorded and before the result is returned, so a test
            // can change state as if the tool had acted. Unlike StartProcess, the recorded line is
            // not trimmed.
            OnRun?.Invoke();
            return new ProcessRunResult(ProcessExitCode, string.Empty);
        }

        public bool Run(string appPath) => true;
        public bool MediaPlayerExists() => false;
        /// <summary>
        /// Each close adds its exit code; a restart request, once made, stays set across later
        /// closes.
        /// </summary>
        public void CloseApp(bool andWindow = true, WinExitCodes exitCode = WinExitCodes.Failure, bool andRestart = false) { ExitCodes.Add(exitCode); Restarted |= andRestart; }
        public bool IsConsentAlreadyAccepted() => ConsentAccepted;
        /// <summary>
        /// Both answers are recorded in order and reported as written; IsConsentAlreadyAccepted
        /// still reads ConsentAccepted, which neither changes.
        /// </summary>
        public bool AcceptConsent() { ConsentAnswers.Add(true); return true; }
        public bool DeclineConsent() { ConsentAnswers.Add(false); return true; }
        public bool IsConnected => true;
        public Task<bool> AddAllUsersAsync() => Task.FromResult(true);
        /// <summary>
        /// Users are never reported as already in the group, and adding them always succeeds.
        /// </summary>
        public Task<bool> AreAllUsersInGroupAsync() => Task.FromResult(false);
        public Task<bool> ConfigureRunOnceTaskForAutoInstallAsync(DeviceOperationType deviceOperationType, string autoInstallStage, params string[] additionalParams) => Task.FromResult(true);
        public bool ConfigureRunOnceForApp(string appPath, params string[] additionalParams) => true;
        public bool IsRebootPending() => RebootPending;
        public bool IsSigned(string filePath) => Signed;
        public long GetSystemDriveFreeSpace() => FreeSpace;
        /// <summary>
        /// Each warning dialog is counted and answered with ContinuePastWarnings, which is true
        /// unless a test changes it.
        /// </summary>
        public bool AskToContinue(PreProtectionBrokenModel model) { DialogsShown++; return ContinuePastWarnings; }
        public void OpenLinkInBrowser(object obj) { }
    }
}
