/*
 * Runs the installer's stage view models through the program's container, with FakeWindows as the
 * machine. Each test executes a stage's commands and reads the stage that
 * MainWindowViewModel.Instance shows next. NextStageAsync posts each command to a private UiThread
 * context, waits for the window's stage change on that thread, and times out otherwise. Given
 * reads the private fields the next stage was built with. The main window is one shared static
 * instance, so the Container collection keeps these classes from running alongside the others that
 * use it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Resources.Languages;
using Installer.Models.Enums;
using Installer.Models.StageHelpers;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgDisclosureApprovalDefiner;
using Installer.Tests.App.Fakes;
using Installer.ViewModels;
using Installer.ViewModels.InstallerStages;
using Xunit;
using IComponent = Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces.IComponent;
using IContainer = Autofac.IContainer;

namespace Installer.Tests.App
{
    /// <summary>
    /// The stages' own commands, run through the program's container with only the machine faked;
    /// the stage they lead to is read from the main window, as the view would see it.
    /// </summary>
    [Collection("Container")]
    public class StageCommandsTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets a fresh fake.
        /// </summary>
        private readonly FakeWindows _windows = new FakeWindows();

        /// <summary>
        /// A UI thread: one thread that runs in turn what is posted to it, as the dispatcher does.
        /// </summary>
        private sealed class UiThread : SynchronizationContext
        {
            /// <summary>
            /// Posted callbacks queue here and run one at a time, in order, on the single thread
            /// started below.
            /// </summary>
            private readonly BlockingCollection<(SendOrPostCallback Callback, object State)> _posted = new();

            public UiThread()
            {
                // The thread installs this context as its own, so awaits inside posted work resume
                // on the same thread and the stage handler can recognise it. The queue is never
                // completed, so the thread waits for work as long as the process runs;
                // IsBackground keeps it from holding the process open.
                new Thread(() =>
                {
                    SetSynchronizationContext(this);
                    foreach ((SendOrPostCallback callback, object state) in _posted.GetConsumingEnumerable())
                        callback(state);
                }) { IsBackground = true }.Start();
            }

            public override void Post(SendOrPostCallback d, object state) => _posted.Add((d, state));

            /// <summary>
            /// Returning this instead of a new context keeps SynchronizationContext.Current equal
            /// to the same UiThread after the runtime copies it, which the equality check in
            /// NextStageAsync relies on.
            /// </summary>
            public override SynchronizationContext CreateCopy() => this;
        }

        /// <summary>
        /// Runs the action on a UI thread of its own, as a click does, and returns the first stage
        /// the main window shows after it, which the window can only take on that thread. The stage
        /// may go on by itself (preparing drivers does) on its thread; that is given a moment to
        /// settle, and what it shows later is not taken for the next action's stage.
        /// </summary>
        private static async Task<BaseViewModel> NextStageAsync(Action action)
        {
            var ui = new UiThread();
            // Continuations run asynchronously, so the awaiting test doesn't carry on inline
            // inside the property-changed handler on the UI thread.
            var shown = new TaskCompletionSource<BaseViewModel>(TaskCreationOptions.RunContinuationsAsynchronously);
            PropertyChangedEventHandler handler = (_, e) =>
            {
                if (e.PropertyName != nameof(MainWindowViewModel.CurrentInstallationStage))
                    return;
                // A change on this action's thread gives the result. A change on another UiThread
                // comes from an earlier action's stage still going on and is ignored. A change on
                // any other thread fails the test.
                if (SynchronizationContext.Current == ui)
                    shown.TrySetResult(MainWindowViewModel.Instance.CurrentInstallationStage);
                else if (SynchronizationContext.Current is not UiThread)
                    shown.TrySetException(new InvalidOperationException("The stage was shown off the UI thread."));
            };

            MainWindowViewModel.Instance.PropertyChanged += handler;
            try
            {
                ui.Post(_ => action(), null);
                // WaitAsync throws a TimeoutException if no stage shows within ten seconds.
                BaseViewModel stage = await shown.Task.WaitAsync(TimeSpan.FromSeconds(10));
                // The pause lets a stage that goes on by itself settle before the next action
                // starts a new UiThread.
                await Task.Delay(300);
                return stage;
            }
            finally
            {
                // The handler is removed even on failure, since the window is shared and later
                // tests would otherwise see it.
                MainWindowViewModel.Instance.PropertyChanged -= handler;
            }
        }

        /// <summary>
        /// What the progress or consent stage was given: the progress stage shows nothing of it
        /// before the WPF-only advert step.
        /// </summary>
        private static T Given<T>(BaseViewModel stage, string field) =>
            (T)stage.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(stage);

        /// <summary>
        /// A problem code on the vendor's driver is a corruption (start over), on a device without a
        /// driver a fresh install (update).
        /// </summary>
        [Theory]
        [InlineData(new[] { "--uninstall" }, true, 0, nameof(UninstallStageViewModel))]
        [InlineData(new[] { "--uninstall" }, false, 0, nameof(ErrorStageViewModel))]
        [InlineData(new string[0], true, 0, nameof(StartOverStageViewModel))]
        [InlineData(new[] { "--overwrite" }, true, 0, nameof(UpdateStageViewModel))]
        [InlineData(new[] { "--overwrite" }, true, 43, nameof(StartOverStageViewModel))]
        [InlineData(new string[0], false, 28, nameof(UpdateStageViewModel))]
        public async Task Preparing_UninstallsOrStartsOverOnTheSameDriverOrACorruptionOrUpdates(string[] switches, bool vendorDriverInUse, int problemCode, string expected)
        {
            // InUse keys on the display device's ID, which the replacement device below keeps, so
            // the driver choice survives the swap; null means the device has no driver yet.
            var windows = new FakeWindows(switches) { InUse = vendorDriverInUse ? FakeWindows.Inf("Vendor") : null };
            windows.Devices[0] = FakeWindows.Display((uint)problemCode);
            // Build's container is not kept, because the stage is created with new and shown
            // through the shared main window.
            windows.Build();

            // The stage is displayed and awaited directly rather than through NextStageAsync, and
            // the stage it moves on to is read afterwards.
            await MainWindowViewModel.Instance.DisplayStageAsync(new PreparingDriversStageViewModel());

            Assert.Equal(expected, MainWindowViewModel.Instance.CurrentInstallationStage.GetType().Name);
        }

        [Theory]
        [InlineData(false, false, nameof(ConsentStageViewModel))]
        [InlineData(false, true, nameof(PreparingDriversStageViewModel))]
        [InlineData(true, false, nameof(PreparingDriversStageViewModel))]
        public async Task Terms_AgreeLeadsToConsentOnlyForANewUserWithoutStoredConsent(bool vendorDriverInUse, bool consentStored, string expected)
        {
            // Agreeing leads to consent only when there is neither a vendor driver nor stored
            // consent; either one leads straight to preparing drivers.
            _windows.InUse = vendorDriverInUse ? FakeWindows.Inf("Vendor") : null;
            _windows.ConsentAccepted = consentStored;
            IContainer container = _windows.Build();
            var terms = new TermsAndConditionsStageViewModel();

            BaseViewModel next = await NextStageAsync(() => terms.AgreeTermsCmd.Execute(null));

            Assert.Equal(expected, next.GetType().Name);
            // Agreeing sets the disclosure flag in every row.
            Assert.True(container.Resolve<IEgDisclosureApprovalDefiner>().IsDisclosureAccepted);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task Consent_AnswerIsWrittenThenDriversArePrepared(bool accept)
        {
            _windows.Build();
            // ConsentType.Idca selects the agent's texts for the header and button labels checked
            // below.
            var consent = new ConsentStageViewModel(ConsentType.Idca);

            BaseViewModel next = await NextStageAsync(() => (accept ? consent.AcceptConsentCmd : consent.DeclineConsentCmd).Execute(null));

            Assert.Equal(Lang.ConsentView_IdcaConsentHeader, consent.Header);
            Assert.Equal((Lang.ConsentView_AcceptBtnLabel, Lang.ConsentView_DeclineBtnLabel), (consent.AcceptBtnLabel, consent.DeclineBtnLabel));
            // Exactly one answer is written, and it is the one clicked.
            Assert.Equal(new[] { accept }, _windows.ConsentAnswers);
            Assert.IsType<PreparingDriversStageViewModel>(next);
        }

        [Fact]
        public async Task Uninstall_RemovesOnlyTheTickedDevices()
        {
            _windows.Build();
            // Both rows wrap the same device and INFs and start unticked, so the uninstall command
            // can't run until one is ticked.
            var kept = new DeviceToUninstall(new DeviceDataBundle(_windows.Gpu, _windows.PackageInf, _windows.PackageInf)) { IsSelected = false };
            var removed = new DeviceToUninstall(new DeviceDataBundle(_windows.Gpu, _windows.PackageInf, _windows.PackageInf)) { IsSelected = false };
            var uninstall = new UninstallStageViewModel(new List<DeviceToUninstall> { kept, removed });
            Assert.False(uninstall.UninstallDriverCmd.CanExecute(null));

            // The checkbox command ticks only the second row, leaving the first out of the
            // operation.
            uninstall.SwitchSpecificDeviceToUninstallCheckboxCmd.Execute(removed);
            BaseViewModel next = await NextStageAsync(() => uninstall.UninstallDriverCmd.Execute(null));

            Assert.IsType<ProgressBarViewModel>(next);
            Assert.Equal(DeviceOperationType.Uninstall, Given<DeviceOperationType>(next, "_operationType"));
            // The devices are held as an AsyncLazy and awaited here; only the ticked row's bundle
            // is expected.
            ICollection<DeviceDataBundle> devices = await Given<AsyncLazy<ICollection<DeviceDataBundle>>>(next, "_operationDevices");
            Assert.Equal(new[] { removed.DeviceData }, devices);
        }

        [Theory]
        [InlineData(true, DeviceOperationType.CleanInstall, nameof(IDeviceBundleCollector.DisplayAndAudioDevicesSupportedByInstaller))]
        [InlineData(false, DeviceOperationType.Repair, nameof(IDeviceBundleCollector.IntelDisplayDevicesSupportedByInstallerWithDriversInUse))]
        public async Task StartOver_CheckboxChoosesCleanInstallOverRepair(bool cleanInstall, DeviceOperationType expected, string devices)
        {
            IContainer container = _windows.Build();
            // Neither flag is set, so the description is the same-driver text asserted below.
            var startOver = new StartOverStageViewModel(isAnyDeviceCorrupted: false, wasAttemptToRepair: false) { IsCleanInstallCheckboxChecked = cleanInstall };

            BaseViewModel next = await NextStageAsync(() => startOver.RepairCmd.Execute(null));

            Assert.Equal(Lang.TheSameDriverInstallationView_Description, startOver.StartOverDescription);
            Assert.Equal(expected, Given<DeviceOperationType>(next, "_operationType"));
            var collector = container.Resolve<IDeviceBundleCollector>();
            // Assert.Same needs the progress stage to hold the collector's own property value, not
            // a copy. The collector tests show such a property keeps returning the same object
            // until Reset.
            Assert.Same(typeof(IDeviceBundleCollector).GetProperty(devices).GetValue(collector), Given<object>(next, "_operationDevices"));
            // Starting over passes no extras to the progress stage.
            Assert.Empty(Given<ICollection<IComponent>>(next, "_components"));
        }

        [Theory]
        [InlineData(true, nameof(ConsentStageViewModel))]
        [InlineData(false, nameof(ProgressBarViewModel))]
        public async Task Update_StartAsksForConsentOnlyWhileTheDataAgentIsSelected(bool agentSelected, string expected)
        {
            _windows.Build();
            var update = new UpdateStageViewModel();
            // The tasks the view runs before showing the stage are run here in order, and they
            // fill AvailableSetupComponents.
            foreach (Func<Task> task in update.BeforeDisplayingTasksAsync)
            {
                await task();
            }

            // Only the agent's row changes. With it ticked, Start goes to consent first; otherwise
            // it goes straight to progress.
            update.AvailableSetupComponents.Single(c => c.ComponentDetails is IIdcaComponent).IsSelected = agentSelected;
            BaseViewModel next = await NextStageAsync(() => update.StartCmd.Execute(null));

            Assert.Equal(expected, next.GetType().Name);
            // Every offered component is handed on in list order, ticked or not.
            Assert.Equal(update.AvailableSetupComponents.Select(c => c.ComponentDetails), Given<ICollection<IComponent>>(next, "_components"));
        }

        [Theory]
        [InlineData(new string[0], false, 0, false)]
        [InlineData(new string[0], true, 3010, false)]
        [InlineData(new[] { "--rebootRequired" }, true, 0, true)]
        public async Task Finish_CloseEndsWithTheRebootCodeOrRestarts(string[] switches, bool rebootRequired, int expectedCode, bool restart)
        {
            // With no reboot the exit code is 0, and a required reboot without the switch ends
            // with 3010. With --rebootRequired the code is 0 and the app restarts instead.
            var windows = new FakeWindows(switches);
            windows.Build();

            // A new main window is used rather than the shared Instance; the fake records the
            // single close.
            await new MainWindowViewModel().CloseWhenCompleteAsync(DeviceOperationType.Installation, rebootRequired);

            Assert.Equal(expectedCode, (int)windows.ExitCodes.Single());
            Assert.Equal(restart, windows.Restarted);
        }

        /// <summary>
        /// Each row gives the exception type, header, description, buttons in order, and the exit
        /// code OK must close with. The reboot screen's description ends with exit code 3010.
        /// </summary>
        public static IEnumerable<object[]> ErrorScreens => new[]
        {
            new object[]
            {
                HandledExceptionType.RebootRequired, Lang.ExceptionView_RebootRequiredHeader,
                $"{Lang.ExceptionView_RebootRequiredDescription}\n{Lang.ExceptionView_InstallerExitCodePrefix} 3010.",
                new[] { Lang.AutoRebootRequiredView_AutoInstallBtnLabel, Lang.Common_RebootNow, Lang.Common_OkLabel }, WinExitCodes.RebootRequired
            },
            // No loader: the generic failure screen.
            new object[]
            {
                HandledExceptionType.GeneralTerminatingError, Lang.ExceptionView_InstallationFailedHeader, Lang.ExceptionView_InstallationFailedDescription,
                new[] { Lang.Common_OkLabel }, WinExitCodes.Failure
            }
        };

        [Theory]
        [MemberData(nameof(ErrorScreens))]
        public void Error_ScreenShowsItsLoaderAndOkClosesWithItsCode(HandledExceptionType type, string header, string description, string[] buttons, WinExitCodes okCode)
        {
            _windows.Build();

            var error = new ErrorStageViewModel(type);
            // OK is clicked before the texts are read, and the close it makes is the only exit
            // code recorded.
            error.Buttons[Lang.Common_OkLabel].Execute(null);

            Assert.Equal(header, error.Header);
            Assert.Equal(description, error.Description);
            // Buttons is keyed by label, and the keys are compared in order against the expected
            // list.
            Assert.Equal(buttons, error.Buttons.Keys);
            Assert.Equal(new[] { okCode }, _windows.ExitCodes);
        }
    }
}
