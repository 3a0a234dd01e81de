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
    /// Stands in for the machine: every Windows-facing interface the jobs reach, with state the tests
    /// set and calls they read. <see cref="Build"/> makes the application's own container with these
    /// registered last, so the rest of the graph is the program's own code.
    /// </summary>
    public class FakeWindows : IDevicesCollector, IDriverStoreDriverCollector, IInfFilesReader, IExtrasLocator, IDirectoryWrappers,
        IFileWrappers, IMsiApi, IProcessWrappers, IAppRunner, IMediaPlayerExistenceChecker, IArgsParserService, IAppCloser,
        IIcipConsentRegKeyChecker, IIcipConsentRegKeySetter, ICommonInternetStatus, IPerfLogGroupMembersManager,
        ISystemStartupConfigurator, IRebootPendingReader, IFileSignatureVerifier, IFreeDiskSpaceReader, IProtectorDialogDisplayer,
        IBrowserLinkOpener
    {
        public const string ExtrasFolder = "/extras";
        public const string IgccNextMsi = "/extras/control/control.msi";
        public static readonly string IdsaExe = "/extras/assist/" + Constants.IdsaFileName;
        public const string EgMsi = "/extras/eg/eg.msi";
        public const string IdcaMsi = "/extras/agent/agent.msi";

        private static readonly IDictionary<string, string> UpgradeCodes = new Dictionary<string, string>
        {
            [IgccNextMsi] = Constants.IgccNextMsiInstallerUpgradeCode,
            [EgMsi] = Constants.EnduranceGamingUpgradeCode,
            [IdcaMsi] = Constants.IdcaUpgradeCode
        };

        public FakeWindows(params string[] args)
        {
            ParsedSwitches = ArgsParserService.Parse(args);
        }

        /// <summary>
        /// One display device of a core family that supports every extra, matched by the package's
        /// display INF; InUse is the INF its driver comes from now (null: no driver yet, a new user).
        /// </summary>
        public IDevice Gpu { get; } = new Device("Display adapter", "PCI\\GPU", new[] { "ID_XE_HPG" }, "Display", 0);
        public IInfFile PackageInf { get; } = Inf("Vendor");
        public IInfFile InUse { get; set; }
        public List<string> ExtrasFiles { get; } = new List<string> { IgccNextMsi, IdsaExe, EgMsi, IdcaMsi };
        public bool ConsentAccepted { get; set; }
        public List<bool> ConsentAnswers { get; } = new List<bool>();
        public List<string> Started { get; } = new List<string>();
        public List<WinExitCodes> ExitCodes { get; } = new List<WinExitCodes>();

        public ParsedSwitches ParsedSwitches { get; }

        public static IInfFile Inf(string provider) =>
            new DisplayInfFile("/pkg/display.inf", null, "Display", provider, new Version(1, 0), null,
                new Dictionary<string, string> { ["ID_XE_HPG"] = "Install_Xe_HPG" }, new List<int> { 13 });

        public IContainer Build()
        {
            return ContainerConfig.Configure(builder => builder.RegisterInstance(this).AsImplementedInterfaces());
        }

        public ICollection<IDevice> GetPresentDevices() => new List<IDevice> { Gpu };
        public IInfFile GetInfUsedByDevice(IDevice device) => InUse;
        public void Reset() { }
        public ICollection<IInfFile> GetPackageInfFiles() => new List<IInfFile> { PackageInf };

        public DirectoryInfo LocateExtrasDirectory() => new DirectoryInfo(ExtrasFolder);

        public string[] GetFiles(string path, string searchPattern, SearchOption searchOption) =>
            ExtrasFiles.Where(f => searchPattern == "*.msi" ? f.EndsWith(".msi", StringComparison.Ordinal) : Path.GetFileName(f) == searchPattern).ToArray();

        public Version GetFileVersion(string path) => new Version(1, 0);
        public string GetUpgradeCode(string msiPath) => UpgradeCodes.TryGetValue(msiPath, out var code) ? code : null;
        public string GetVersionInfo(string msiPath) => "1.0.0";
        public string GetInstalledVersion(string upgradeCode) => null;

        /// <summary>
        /// Records "file arguments" and hands back a finished process that succeeded.
        /// </summary>
        public Process StartProcess(ProcessStartInfo startInfo)
        {
            lock (Started)
            {
                Started.Add($"{startInfo.FileName} {startInfo.Arguments}".Trim());
            }

            return Process.Start(new ProcessStartInfo("true") { UseShellExecute = false });
        }

        public ProcessRunResult Run(string fileName, string arguments)
        {
            lock (Started)
            {
                Started.Add($"{fileName} {arguments}");
            }

            return new ProcessRunResult(0, string.Empty);
        }

        public bool Run(string appPath) => true;
        public bool MediaPlayerExists() => false;
        public void CloseApp(bool andWindow = true, WinExitCodes exitCode = WinExitCodes.Failure, bool andRestart = false) => ExitCodes.Add(exitCode);
        public bool IsConsentAlreadyAccepted() => ConsentAccepted;
        public bool AcceptConsent() { ConsentAnswers.Add(true); return true; }
        public bool DeclineConsent() { ConsentAnswers.Add(false); return true; }
        public bool IsConnected => true;
        public Task<bool> AddAllUsersAsync() => Task.FromResult(true);
        public Task<bool> AreAllUsersInGroupAsync() => Task.FromResult(false);
        public Task<bool> ConfigureRunOnceTaskForAutoInstallAsync(DeviceOperationType deviceOperationType, string autoInstallStage, params string[] additionalParams) => Task.FromResult(true);
        public bool ConfigureRunOnceForApp(string appPath, params string[] additionalParams) => true;
        public bool IsRebootPending() => false;
        public bool IsSigned(string filePath) => true;
        public long GetSystemDriveFreeSpace() => long.MaxValue;
        public bool AskToContinue(PreProtectionBrokenModel model) => true;
        public void OpenLinkInBrowser(object obj) { }
    }
}
