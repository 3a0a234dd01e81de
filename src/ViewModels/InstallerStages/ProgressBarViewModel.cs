/*
 * Drives the installation progress stage: it runs the driver operation, shows adverts and log
 * lines while it runs, and then moves the main window to the result stage. Before the stage is
 * shown, the advertisement model is loaded. After it is shown, the advert timer is hooked up and
 * started. The execution director is then resolved once the device list has been collected, and
 * the installation runs: drivers, the GFX blank component result, optional extra components,
 * logging of devices and timings, and finally the next stage. Logger and status callbacks can
 * arrive on any thread and are copied onto the UI thread. Dispose unhooks the shared advert timer.
 */
using Autofac;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Services.Collectors.DeviceCollector;
using Installer.Core.Services.Collectors.DriverCollector;
using Installer.Core.Services.InstallationHelpers.InstallationStatusInformer;
using Installer.Core.Services.InstallationHelpers.PerformanceMeasurer;
using Installer.Core.Services.InstallationHelpers.PerformanceMeasurer.Measurers;
using Installer.Core.Services.LoggingServices;
using Installer.Core.Utilities.Logging;
using Installer.Models;
using Installer.Models.Enums;
using Installer.Models.Extensions;
using Installer.Models.InstallationStages;
using Installer.Models.StageHelpers.AdvertisementModels;
using Installer.MVVM.Common;
using Installer.Services.BehaviourExecutor;
using Installer.Services.ComponentsServices.ComponentsCollector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsInstaller;
using Installer.Services.UserInterfaceServices.Helpers;
using Installer.Utilities;
using Installer.ViewModels.InstallerStages.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using static Installer.Core.Services.Collectors.DeviceBundleCollector.IDeviceBundleCollector;

namespace Installer.ViewModels.InstallerStages
{
    public class ProgressBarViewModel : BaseViewModel, IStageWithTasksAfterDisplaying, IStageWithTasksBeforeDisplaying, ILoggerObserver,
                                        IInstallationStatusObserver, IDisposable
    {
        /// <summary>
        /// These services are resolved from the container as field initializers, so they are all in
        /// place before the constructor body runs and subscribes to them.
        /// </summary>
        private readonly IInstallationStatusInformer _installationStatusInformer = ContainerConfig.Container.Resolve<IInstallationStatusInformer>();
        private readonly IBrowserLinkOpener _browserLinkOpener = ContainerConfig.Container.Resolve<IBrowserLinkOpener>();
        private readonly IComponentsInstaller _componentsInstaller = ContainerConfig.Container.Resolve<IComponentsInstaller>();
        private readonly IArgsParserService _argsParserService = ContainerConfig.Container.Resolve<IArgsParserService>();
        private readonly IInstallationDetailsLogger _installationDetailsLogger = ContainerConfig.Container.Resolve<IInstallationDetailsLogger>();
        private readonly IDeviceBundleCollector _deviceBundleCollector = ContainerConfig.Container.Resolve<IDeviceBundleCollector>();
        private readonly IDeviceBundleDetailsPreparer _deviceBundleDetailsPreparer = ContainerConfig.Container.Resolve<IDeviceBundleDetailsPreparer>();
        private readonly IDriverStoreDriverCollector _driverStoreDriverCollector = ContainerConfig.Container.Resolve<IDriverStoreDriverCollector>();
        private readonly IDevicesCollector _devicesCollector = ContainerConfig.Container.Resolve<IDevicesCollector>();
        private readonly IGfxBlankComponent _gfxBlankComponent = ContainerConfig.Container.Resolve<IGfxBlankComponent>();
        private readonly IPerformanceMeasurer _performanceMeasurer = ContainerConfig.Container.Resolve<IPerformanceMeasurer>();

        // ============================================
        private readonly InstallationInProgressModel _installProgressBarModel;
        /// <summary>
        /// Chooses whether extra components are installed: only Installation does so. It is also
        /// passed to the director and to the finish stage.
        /// </summary>
        private readonly DeviceOperationType _operationType;
        private readonly ICollection<IComponent> _components;
        /// <summary>
        /// This is awaited twice, first in InitializeExecutionDirectorAsync and again in
        /// StartExecutingInstallationAsync. The second await gets the same collection, or rethrows
        /// the same failure.
        /// </summary>
        private readonly AsyncLazy<ICollection<DeviceDataBundle>> _operationDevices;

        private BitmapImage _currentAdvertImage;
        private string _currentAdvertFact = string.Empty;
        private string _currentImageAdvertLink;

        /// <summary>
        /// Stays null until InitializeAdvertisementModelAsync finishes, so every advert path checks
        /// it for null first.
        /// </summary>
        private AdvertisementsModel _advertsDuringInstallModel;
        /// <summary>
        /// Null until InitializeExecutionDirectorAsync resolves it; StartExecutingInstallationAsync
        /// refuses to run while it is still null.
        /// </summary>
        private IBehaviourExecutor _executionDirector;

        private bool _disposedValue; // to detect redundant calls
        /// <summary>
        /// Holds the main window's DynamicBackground value at construction time, so that it can be
        /// restored after the driver step or on any error path.
        /// </summary>
        private bool _tempDynamicBackground;

        // ============================================
        public ProgressBarViewModel(AsyncLazy<ICollection<DeviceDataBundle>> operationDevices,
                                    DeviceOperationType deviceOperationType, ICollection<IComponent> components)
        {
            _operationType = deviceOperationType;
            _operationDevices = operationDevices;
            _components = components;

            ShowHideInstallationDetailsCmd = new RelayCommand(ShowHideInstallationDetails);
            // The link to open comes from the view as the command parameter.
            OpenBrowserWithAdvertLinkCmd = new RelayCommand<string>(_browserLinkOpener.OpenLinkInBrowser);
            CancelInstallationProcessCmd = new RelayCommand(CancelExecution);

            _installProgressBarModel = new InstallationInProgressModel();
            // Captured here, before StartExecutingInstallationAsync switches the background off.
            _tempDynamicBackground = SingletonBase<MainWindowViewModel>.Instance.DynamicBackground;

            // Registration happens in the constructor, so log lines and status changes raised
            // during the stage's tasks already reach this instance. A new EventLogObserver is also
            // registered for each view model constructed.
            SubscribeToObserverSubjects();
        }

        public override LoadingBarStepType AssignedBarStepType => LoadingBarStepType.Install;

        /// <summary>
        /// Reports None until the advertisement model has been created.
        /// </summary>
        public DisplayedAdvertsTypes DisplayedAdvertType => _advertsDuringInstallModel?.DisplayedAdvertType ?? DisplayedAdvertsTypes.None;

        public ObservableCollection<LoggerMessage> InstallationDetailsLines
        {
            // A fresh copy is returned on each read so the view never enumerates the list that
            // logger callbacks keep appending to; the model is locked while the list is copied or
            // appended to.
            get
            {
                lock (_installProgressBarModel)
                {
                    return new ObservableCollection<LoggerMessage>(_installProgressBarModel.InstallationDetails);
                }
            }
            set
            {
                // The assigned collection becomes the list that ReactOnNewLogMessage appends to
                // from then on. The setter itself takes no lock; its caller in
                // ReactOnNewLogMessage holds one.
                _installProgressBarModel.InstallationDetails = value;
                OnPropertyChanged(nameof(InstallationDetailsLines));
            }
        }

        public bool IsInstallationCancelButtonVisible
        {
            get => _installProgressBarModel.IsInstallationCancelButtonVisible;
            set
            {
                // When the value is unchanged, no PropertyChanged is raised, so the view is not
                // refreshed for nothing.
                if (value == _installProgressBarModel.IsInstallationCancelButtonVisible)
                {
                    return;
                }

                _installProgressBarModel.IsInstallationCancelButtonVisible = value;
                OnPropertyChanged(nameof(IsInstallationCancelButtonVisible));
            }
        }

        public string AdvertFactText
        {
            get => _currentAdvertFact ?? string.Empty;
            set
            {
                _currentAdvertFact = value;
                OnPropertyChanged(nameof(AdvertFactText));
            }
        }

        public string AdvertImageLink
        {
            get => _currentImageAdvertLink ?? string.Empty;
            set
            {
                _currentImageAdvertLink = value;
                OnPropertyChanged(nameof(AdvertImageLink));
            }
        }

        public BitmapImage AdvertBitmapImage
        {
            get => _currentAdvertImage;
            set
            {
                _currentAdvertImage = value;
                OnPropertyChanged(nameof(AdvertBitmapImage));
            }
        }

        public int CurrentInstallationProgressPercent
        {
            get => _installProgressBarModel.CurrentProgressValue;
            set
            {
                _installProgressBarModel.CurrentProgressValue = value;
                OnPropertyChanged(nameof(CurrentInstallationProgressPercent));
            }
        }

        public bool CurrentInstallationProgressIsIndeterminate
        {
            get => _installProgressBarModel.IsIndeterminate;
            set
            {
                _installProgressBarModel.IsIndeterminate = value;
                OnPropertyChanged(nameof(CurrentInstallationProgressIsIndeterminate));
            }
        }

        public bool AreInstallationDetailsDisplayed
        {
            get => _installProgressBarModel.AreInstallationDetailsDisplayed;
            set
            {
                _installProgressBarModel.AreInstallationDetailsDisplayed = value;
                OnPropertyChanged(nameof(AreInstallationDetailsDisplayed));
            }
        }

        public string CurrentInstallationStatusMessage
        {
            get => _installProgressBarModel.CurrentInstallationStatusMessage ?? string.Empty;
            // Only ReactOnInstallationStatus changes this, and it does so on the UI thread.
            private set
            {
                _installProgressBarModel.CurrentInstallationStatusMessage = value;
                OnPropertyChanged(nameof(CurrentInstallationStatusMessage));
            }
        }

        public ICommand ShowHideInstallationDetailsCmd { get; }
        public ICommand OpenBrowserWithAdvertLinkCmd { get; }
        public ICommand CancelInstallationProcessCmd { get; }

        // =============================================================

        public IEnumerable<Func<Task>> AfterDisplayingTasksAsync
        {
            // Each task is yielded in order. The director must be resolved before
            // StartExecutingInstallationAsync runs, because that method throws while the director
            // is null.
            get
            {
                // displaying adverts
                yield return InitializeDisplayingAdvertsAsync;
                yield return StartDisplayingAdvertsAsync;

                // installation itself
                yield return InitializeExecutionDirectorAsync;
                yield return StartExecutingInstallationAsync;
            }
        }

        public IEnumerable<Func<Task>> BeforeDisplayingTasksAsync
        {
            get
            {
                // The advertisement model is created before the stage appears, so the first advert
                // can be shown as soon as it is displayed.
                yield return InitializeAdvertisementModelAsync;
            }
        }

        public void ReactOnNewLogMessage(LoggerMessage message)
        {
            // The message is stored under the lock on the caller's thread first. It is kept even
            // when there is no dispatcher to refresh the view.
            lock (_installProgressBarModel)
            {
                _installProgressBarModel.InstallationDetails.Add(message);
            }

            // update only in UI thread
            Application.Current?.Dispatcher?.InvokeIfRequired(() =>
            {
                lock (_installProgressBarModel)
                {
                    // A new copy goes through the setter, so PropertyChanged is raised and the
                    // view rebinds to a list that later appends do not touch. For example, three
                    // quick messages each trigger their own rebuild, and the last copy holds all
                    // three.
                    InstallationDetailsLines = new ObservableCollection<LoggerMessage>(_installProgressBarModel.InstallationDetails);
                }
            });
        }

        public void ReactOnInstallationStatus(string status, params string[] messageParameters)
        {
            // update only in UI thread
            Application.Current?.Dispatcher?.InvokeIfRequired(() =>
            {
                // Only the status string is shown; it is assigned on the UI thread because the
                // informer may notify from a worker thread.
                CurrentInstallationStatusMessage = status;
            });
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose call does nothing because of this flag.
            if (!_disposedValue)
            {
                if (disposing)
                {
                    _executionDirector?.Dispose();
                    // Without this, the shared timer would keep calling DisplayAnotherAdvert on
                    // this instance after the stage is gone.
                    SingletonBase<MainWindowViewModel>.Instance.AdvertisementsChangeTimer.Elapsed -= DisplayAnotherAdvert;
                }

                _disposedValue = true;
            }
        }

        private void ShowHideInstallationDetails()
        {
            AreInstallationDetailsDisplayed = !AreInstallationDetailsDisplayed;
        }

        private void SubscribeToObserverSubjects()
        {
            _installationDetailsLogger.RegisterObserver(this);
            _installationStatusInformer.RegisterObserver(this);
            _installationStatusInformer.RegisterObserver(new EventLogObserver());
        }

        private Task InitializeAdvertisementModelAsync()
        {
            return Task.Run(async () =>
            {
                // The awaited creation runs on the thread pool, and the result is stored in the
                // field once it completes.
                _advertsDuringInstallModel = await AdvertisementsModel.CreateAsync().ConfigureAwait(false);
            });
        }

        private Task InitializeDisplayingAdvertsAsync()
        {
            return Task.Run(() =>
            {
                // The timer belongs to the shared main window, so this handler keeps firing after
                // the stage is left until Dispose unhooks it.
                SingletonBase<MainWindowViewModel>.Instance.AdvertisementsChangeTimer.Interval = TimeSpan.FromSeconds(Constants.AdvertsChangeIntervalInSeconds).TotalMilliseconds;
                // The interval is converted from seconds to the milliseconds that
                // System.Timers.Timer expects. Elapsed fires on a pool thread, which is why
                // DisplayAnotherAdvert goes through the dispatcher.
                SingletonBase<MainWindowViewModel>.Instance.AdvertisementsChangeTimer.Elapsed += DisplayAnotherAdvert;
            });
        }

        private Task StartDisplayingAdvertsAsync()
        {
            return Task.Run(() =>
            {
                // The model is rewound to its first elements and shown at once, so the first
                // advert does not wait a whole interval. The timer is started even when the model
                // is null; DisplayAnotherAdvert then does nothing.
                _advertsDuringInstallModel?.SetAdvertsToFirstAvailableElements();

                if (_advertsDuringInstallModel != null)
                {
                    SetCurrentAdvertsInUiThread(_advertsDuringInstallModel);
                }

                SingletonBase<MainWindowViewModel>.Instance.AdvertisementsChangeTimer.Start();
            });
        }

        private async Task StartExecutingInstallationAsync()
        {
            // Observers are told InProgress before any check runs, so status and event log see the
            // start even if the method fails straight away.
            _installationStatusInformer.NotifyObservers(InstallationStatus.InProgress);

            try
            {
                if (_executionDirector == null)
                {
                    throw new InvalidOperationException("The execution director is NULL. Please initialize BehaviourExecutor first.");
                }

                // Dynamic background is switched off only while the drivers are being installed
                // and is restored before extra components are installed, or on a failure.
                SingletonBase<MainWindowViewModel>.Instance.DynamicBackground = false;

                // The measured time covers waiting for the devices as well as the driver operation
                // itself.
                var watch = new Stopwatch();
                watch.Start();

                ICollection<DeviceDataBundle> devices = await _operationDevices;
                // From here on, the method continues off the UI thread, because
                // ConfigureAwait(false) is used here and on every later await.
                Core.Models.Results.IOperationResult operationResult = await _executionDirector.ExecuteBehaviourAsync(devices, _operationType).ConfigureAwait(false);

                // The result is stored on the GFX blank component, so the finish stage receives it
                // among the installed components.
                SetGfxBlankComponentResult(operationResult);

                watch.Stop();
                _performanceMeasurer.OperationsTimes.Add(new OperationTime("Installation of all drivers", watch.Elapsed));

                SingletonBase<MainWindowViewModel>.Instance.DynamicBackground = _tempDynamicBackground;

                // The NoExtras switch wins over the operation type. Repair and CleanInstall skip
                // extras without logging anything.
                if (_argsParserService.ParsedSwitches.NoExtras)
                {
                    Logger.Message("Skipping the installation of additional components.");
                    _installationDetailsLogger.Log(Lang.ExtrasComponents_SkippingExtrasInstallation);
                }
                else if (_operationType == DeviceOperationType.Installation)
                {
                    watch.Reset();
                    watch.Start();

                    // installation of all components
                    await _componentsInstaller.InstallAsync(_components).ConfigureAwait(false);

                    watch.Stop();
                    _performanceMeasurer.OperationsTimes.Add(new OperationTime("Installation of all components", watch.Elapsed));
                }

                // This call catches its own errors, so a failure while listing devices never
                // blocks the final stage.
                await LogDevicesAfterInstallationAsync().ConfigureAwait(false);

                _performanceMeasurer.LogTimes();

                BaseViewModel viewModel = await GetViewModelOnFinalResultAsync(operationResult).ConfigureAwait(false);

                await SingletonBase<MainWindowViewModel>.Instance.DisplayStageAsync(viewModel);
            }
            catch (OperationCanceledException)
            {
                await DisplayErrorsStageViewAsync();
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while starting executing installation.");
                await DisplayErrorsStageViewAsync();
            }
        }

        /// <summary>
        /// Add a ready GFX Blank component and set the ComponentResult property to store the results
        /// </summary>
        private void SetGfxBlankComponentResult(Core.Models.Results.IOperationResult operationResult)
        {
            // first get the component
            if (_components.FirstOrDefault(c => c is IGfxBlankComponent) is null)
            {
                // The GFX blank component is added to the caller's collection only when none is
                // there yet, so running this twice never adds a duplicate.
                _components.Add(_gfxBlankComponent.Create());
            }

            // then assign the value
            if (_components.FirstOrDefault(c => c is IGfxBlankComponent) is IGfxBlankComponent component)
            {
                // The lookup is done again so that the newly added component, or the one already
                // present, receives the result.
                component.ComponentResult = operationResult;
            }
        }

        private async Task InitializeExecutionDirectorAsync()
        {
            try
            {
                // Awaiting the devices first means an error while collecting devices is reported
                // here and the director is never resolved. Rethrowing after the error stage is
                // shown keeps StartExecutingInstallationAsync from running and showing it again.
                await _operationDevices;
                // The director is resolved from the container only after the devices are ready.
                _executionDirector = ContainerConfig.Container.Resolve<IBehaviourExecutor>();
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while initializing execution director.");
                await DisplayErrorsStageViewAsync();
                throw;
            }
        }

        private async Task<BaseViewModel> GetViewModelOnFinalResultAsync(Core.Models.Results.IOperationResult result)
        {
            try
            {
                BaseViewModel viewModel;
                // NoDeviceForDriver leads to the error stage only together with an immediate
                // reboot. For example, NoDeviceForDriver with RequiredLater still goes to the
                // finish stage, with RebootRequired set to true.
                if (result.OperationResult == OperationResult.NoDeviceForDriver && result.Reboot == RebootType.RequiredImmediate)
                {
                    viewModel = await Task.Run(() =>
                    {
                        return new ErrorStageViewModel(HandledExceptionType.BoardNotSupportedWhileUpdatingDriversWillRebootNow);
                    }).ConfigureAwait(false);
                }
                else
                {
                    bool isRebootRequired = result.Reboot == RebootType.RequiredImmediate || result.Reboot == RebootType.RequiredLater;
                    viewModel = new OperationFinishStageViewModel(
                        new OperationFinishPayLoad
                        {
                            DeviceOperationType = _operationType,
                            RebootRequired = isRebootRequired,
                            InstalledComponents = _components ?? new List<IComponent>(),
                        });
                }

                return viewModel;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while getting view model of the final result.");
                // Any failure while building the next stage falls back to the generic error stage
                // instead of leaving the progress stage on screen.
                return new ErrorStageViewModel(HandledExceptionType.UnspecifiedProblem);
            }
        }

        /// <summary>
        /// Runs on the timer's thread. It advances the model and then pushes the new fact and image
        /// through the dispatcher.
        /// </summary>
        private void DisplayAnotherAdvert(object source, ElapsedEventArgs e)
        {
            _advertsDuringInstallModel?.ChangeAdvert();

            if (_advertsDuringInstallModel != null)
            {
                SetCurrentAdvertsInUiThread(_advertsDuringInstallModel);
            }
        }

        private void SetCurrentAdvertsInUiThread(AdvertisementsModel advertisementsModel)
        {
            // update only in UI thread
            Application.Current.Dispatcher.InvokeIfRequired(() =>
            {
                SetAdvertFactText(advertisementsModel);
                SetAdvertImage(advertisementsModel);
            });
        }

        private void SetAdvertFactText(AdvertisementsModel advertisementsModel)
        {
            // When there is no current fact, the previous text stays on screen.
            if (advertisementsModel.CurrentAdvertFact != null)
            {
                AdvertFactText = advertisementsModel.CurrentAdvertFact.Description ?? string.Empty;
            }
        }

        private void SetAdvertImage(AdvertisementsModel advertisementsModel)
        {
            if (advertisementsModel.CurrentAdvertImageModel != null)
            {
                System.IO.Stream stream = advertisementsModel.CurrentAdvertImageModel.ImageStream;
                // The stream is rewound on every display, because the same advert's stream is read
                // again each time it comes round.
                stream.Seek(0, System.IO.SeekOrigin.Begin);

                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                // OnLoad reads the whole stream during EndInit, so the bitmap does not depend on
                // the stream once it is built.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = stream;
                bitmap.EndInit();

                AdvertBitmapImage = bitmap;
                // An advert without a click target ends up with an empty link.
                AdvertImageLink = advertisementsModel.CurrentAdvertImageModel.UriToClickAction?.ToString() ?? string.Empty;
            }
        }

        private void CancelExecution()
        {
            // The button is hidden first so that it cannot be pressed a second time. If the
            // director is not resolved yet, only the status changes.
            IsInstallationCancelButtonVisible = false;

            _installationStatusInformer.NotifyObservers(InstallationStatus.Cancelling);
            _executionDirector?.CancelExecution();
        }

        private Task DisplayErrorsStageViewAsync()
        {
            // The background switched off for the driver operation comes back on the error stage.
            SingletonBase<MainWindowViewModel>.Instance.DynamicBackground = _tempDynamicBackground;
            var errorViewModel = new ErrorStageViewModel(HandledExceptionType.UnspecifiedProblem);
            return SingletonBase<MainWindowViewModel>.Instance.DisplayStageAsync(errorViewModel);
        }

        /// <summary>
        /// Failures here are logged and swallowed, so they never stop the final stage from showing.
        /// </summary>
        private async Task LogDevicesAfterInstallationAsync()
        {
            try
            {
                // All three collectors are reset before the device list is read again, and that
                // list is logged as the state after the update.
                _deviceBundleCollector.Reset();
                _devicesCollector.Reset();
                _driverStoreDriverCollector.Reset();

                ICollection<DeviceDataBundle> devicesAfterUpdate = await _deviceBundleCollector.DisplayAndOtherDevicesSupportedByInstaller;
                Logger.Message(_deviceBundleDetailsPreparer.PrepareDetailedInfoAboutDeviceBundles(
                    devicesAfterUpdate, "List of found Graphics and Other devices with matching INF files after update:"));
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while logging devices after installation.");
            }
        }
    }
}
