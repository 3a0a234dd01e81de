/*
 * Drives the extras end to end through the program's container, with FakeWindows standing in for
 * the machine. It covers three things: collecting the extras and installing the selected ones, the
 * custom-install checkbox rules applied by the list selector, and the finish screen built from the
 * driver's and components' results. Each test builds a container from its own fake and sets state
 * on resolved services or on the fake. It then runs the program's code and reads what the fake
 * recorded in Started or what the services return.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;
using Installer.Models.Enums;
using Installer.Models.InstallationStages;
using Installer.Models.ServiceModels;
using Installer.Models.StageHelpers;
using Installer.Services.ComponentsServices.ComponentsCollector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idsa;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgDisclosureApprovalDefiner;
using Installer.Services.ComponentsServices.ComponentsInstaller;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.HeaderCreator;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.LoadingBarStepTypeDefiner;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.DisplayableComponentsListCreator.DisplayableComponentsCollector;
using Installer.Tests.App.Fakes;
using Xunit;
using FinishComponentsCollector = Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ComponentsCollector.IComponentsCollector;
using Result = Installer.Core.Models.Enums.OperationResult;

namespace Installer.Tests.App
{
    /// <summary>
    /// The extras through the program's container: a package holding every extra, one display
    /// device of a family that supports them all, a new user; only the machine is faked.
    /// </summary>
    [Collection("Container")]
    public class ExtrasTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every test starts from a
        /// fresh fake with its defaults: one display device, the four extras files and no stored
        /// consent.
        /// </summary>
        private readonly FakeWindows _windows = new FakeWindows();

        [Fact]
        public async Task Extras_AreListedAndTheSelectedOnesInstalledAfterWhatTheyNeed()
        {
            IContainer container = _windows.Build();
            // The disclosure flag is set on the instance the container hands out before anything
            // is collected; the first install run below is then expected to start the EG msi.
            container.Resolve<IEgDisclosureApprovalDefiner>().IsDisclosureAccepted = true;

            // The awaited list comes back in the order asserted below, with the driver entry first
            // and the agent last.
            ICollection<IComponent> extras = await container.Resolve<IComponentsCollector>().AvailableExtras;
            // The agent is unticked for the first run, so its msi must be absent from Started and
            // its result left null.
            extras.OfType<IIdcaComponent>().Single().IsSelected = false;
            await container.Resolve<IComponentsInstaller>().InstallAsync(extras);

            Assert.Equal(new[] { typeof(GfxBlankComponent), typeof(IgccNextComponent), typeof(IdsaComponent), typeof(EnduranceGamingComponent), typeof(IdcaComponent) },
                extras.Select(e => e.GetType()));
            // The assistant's exe starts before the control app's msi even though the list has the
            // control app first. Each msi goes through msiexec quietly with no restart, and the
            // exe gets its install parameter.
            Assert.Equal(new[]
            {
                $"{FakeWindows.IdsaExe} {Constants.IdsaInstallParam}",
                $"msiexec /i \"{FakeWindows.IgccNextMsi}\" /qn /norestart",
                $"msiexec /i \"{FakeWindows.EgMsi}\" /qn /norestart"
            }, _windows.Started);
            // Only attempted components carry a result; the driver entry gets its own from the driver operation.
            Assert.Equal(new Result?[] { null, Result.Success, Result.Success, Result.Success, null },
                extras.Select(e => ((IResultDisplayable)e).ComponentResult?.OperationResult));

            // Components that need none keep their list order.
            _windows.Started.Clear();
            // With consent stored and the agent ticked again, the second run on the same list also
            // starts the agent; clearing Started above keeps the first run's launches out of the
            // comparison.
            _windows.ConsentAccepted = true;
            extras.OfType<IIdcaComponent>().Single().IsSelected = true;
            await container.Resolve<IComponentsInstaller>().InstallAsync(extras);
            // Each launch line is mapped to the first extras path it contains, so only which file
            // started and in what order is compared, not the command format. The agent lands
            // second, between the assistant and the control app.
            Assert.Equal(new[] { FakeWindows.IdsaExe, FakeWindows.IdcaMsi, FakeWindows.IgccNextMsi, FakeWindows.EgMsi }, 
                _windows.Started.Select(s => _windows.ExtrasFiles.First(s.Contains)));
        }

        [Fact]
        public async Task CustomList_FollowsTheGroupAndDependencyRules()
        {
            // The rows come from the collector the custom-install view uses, in the order
            // Selected() reports.
            IContainer container = _windows.Build();
            List<IDisplayableComponent> rows = (await container.Resolve<IDisplayableComponentsCollector>().CollectAsync()).ToList();
            var selector = container.Resolve<IComponentListSelector>();
            // Row<T> finds the single row whose component is of type T and throws if there are
            // none or several.
            IDisplayableComponent Row<T>() => rows.Single(r => r.ComponentDetails is T);
            // A checkbox click flips the row, then the selector applies the rules.
            void Click<T>()
            {
                IDisplayableComponent row = Row<T>();
                row.IsSelected = !row.IsSelected;
                selector.SwitchState(new ComponentListInfo(rows, row));
            }
            bool[] Selected() => rows.Select(r => r.IsSelected).ToArray(); // driver, control app, assistant, EG, agent

            Assert.Equal(5, rows.Count);
            // The driver row's checkbox is blocked; the label check at the end of the test relies
            // on this.
            Assert.True(Row<IGfxBlankComponent>().IsCheckboxBlocked);

            // After the assistant's click, the assistant, control app and EG are expected off
            // while the driver and agent stay on.
            Click<IIdsaComponent>();
            Assert.Equal(new[] { true, false, false, false, true }, Selected());

            // Ticking EG brings the control app and the assistant back on with it, so every row
            // ends up ticked.
            Click<IEnduranceGamingComponent>();
            Assert.Equal(new[] { true, true, true, true, true }, Selected());

            // Unticking the control app also takes EG off but leaves the assistant on.
            Click<IIgccNextComponent>();
            Assert.Equal(new[] { true, false, true, false, true }, Selected());

            // The agent switches alone; no other row changes.
            Click<IIdcaComponent>();
            Assert.Equal(new[] { true, false, true, false, false }, Selected());

            // The label of a blocked row does nothing.
            selector.SwitchStateFromTextBlock(new ComponentListInfo(rows, Row<IGfxBlankComponent>()));
            // SwitchStateFromTextBlock leaves the blocked driver row selected.
            Assert.True(Row<IGfxBlankComponent>().IsSelected);
        }

        /// <summary>
        /// Each row holds the operation, the driver's result, its WinApi code, the reboot flag, and
        /// the expected header, description and bar step. The failed row's description shows 1072
        /// as eight hex digits, 0x00000430, followed by an installer exit code of 1. Successful
        /// rows show no code and end the bar at Done.
        /// </summary>
        public static IEnumerable<object[]> Finishes => new[]
        {
            new object[] { DeviceOperationType.Installation, Result.Success, null, false, Lang.OperationCompleteView_InstallComplete_Header, string.Empty, LoadingBarStepType.Done },
            new object[] { DeviceOperationType.Uninstall, Result.Success, null, true, Lang.OperationCompleteView_UninstallComplete_Header, Lang.OperationCompleteView_ReboootRequired, LoadingBarStepType.Done },
            new object[] { DeviceOperationType.Repair, Result.Success, null, false, Lang.OperationCompleteView_RepairComplete_Header, Lang.OperationCompleteView_RepairComplete_Description, LoadingBarStepType.Done },
            new object[] { DeviceOperationType.CleanInstall, Result.Failure, 1072, false, Lang.ExceptionView_InstallationFailedHeader, 
                $"{Lang.InstallationFailed_WinApi1072ErrorDescription}\n{Lang.ExceptionView_SystemErrorCodePrefix} 0x00000430\n{Lang.ExceptionView_InstallerExitCodePrefix} 1.",
                LoadingBarStepType.None }
        };

        /// <summary>
        /// DisableDiscoveryEnumeration keeps xUnit from expanding the rows at discovery, so the
        /// theory appears as one test case and its data is read only when it runs.
        /// </summary>
        [Theory]
        [MemberData(nameof(Finishes), DisableDiscoveryEnumeration = true)]
        public async Task Finish_HeaderDescriptionComponentsAndBarFollowTheDriverResult(DeviceOperationType operation, Result driver, int? winApiCode, bool reboot,
            string header, string description, LoadingBarStepType step)
        {
            IContainer container = _windows.Build();
            // The list starts with the driver entry. Giving it a DriverResult, with no reboot and
            // the row's code, makes the driver's outcome the one the finish services judge.
            ICollection<IComponent> components = await container.Resolve<IComponentsCollector>().AvailableExtras;
            ((IResultDisplayable)components.First()).ComponentResult = new DriverResult(driver, RebootType.NotRequired, winApiCode);
            // Only the assistant gets a component result; the other extras have none and are left
            // off the finish list.
            components.OfType<IIdsaComponent>().Single().ComponentResult = new Installer.Core.Models.Results.OperationResult(Result.Success);
            var payload = new OperationFinishPayLoad { DeviceOperationType = operation, RebootRequired = reboot, InstalledComponents = components };

            // Collect builds the finish screen's component list from the payload and is expected
            // to hold just the driver and the assistant.
            IList<Component> shown = container.Resolve<FinishComponentsCollector>().Collect(payload);

            Assert.Equal(header, container.Resolve<IHeaderCreator>().Create(payload));
            Assert.Equal(description, container.Resolve<IDescriptionCreator>().Create(payload));
            Assert.Equal(step, container.Resolve<ILoadingBarStepTypeDefiner>().Define(payload));
            Assert.Equal(new[] { Lang.InventedName_GraphicsDriverLabel, Lang.InventedName_DriverSupportAssistantLabel }, shown.Select(c => c.ComponentName));
            // The driver's InstallSuccess follows the row's result, while the assistant's is
            // always true.
            Assert.Equal(new bool?[] { driver == Result.Success, true }, shown.Select(c => c.InstallSuccess));
        }
    }
}
