/*
 * Builds the finish screen from one payload: the model creator derives the texts, icon, margin,
 * component results and button visibility from it, and the step definer picks the loading bar
 * step. Each button maps to a command that closes the app, toggles the details list, opens the
 * log, schedules an automatic install across a reboot, reboots at once or opens the download
 * centre. Finishing first launches the control app when its checkbox is both shown and checked,
 * passing along whether the operation asked for a reboot.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Autofac;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Models.Enums;
using Installer.Models.InstallationStages;
using Installer.MVVM.Common;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.UserInterfaceServices.Helpers;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.LoadingBarStepTypeDefiner;

namespace Installer.ViewModels.InstallerStages
{
    /// <summary>
    /// Finish screen: the outcome of the operation, the components with their results and the
    /// ways out (finish or close, open the log, reboot now, reboot with automatic install, download centre).
    /// It may be built off the UI thread.
    /// </summary>
    public class OperationFinishStageViewModel : BaseViewModel
    {
        /// <summary>
        /// The services are resolved from the container as field initializers, which run before the
        /// constructor, so the creator and the definer are ready when the constructor calls them.
        /// </summary>
        private readonly IOperationFinishModelCreator _operationFinishModelCreator = ContainerConfig.Container.Resolve<IOperationFinishModelCreator>();
        private readonly ILoadingBarStepTypeDefiner _loadingBarStepTypeDefiner = ContainerConfig.Container.Resolve<ILoadingBarStepTypeDefiner>();
        private readonly IIgccNextLauncher _igccNextLauncher = ContainerConfig.Container.Resolve<IIgccNextLauncher>();
        private readonly IAutoRebootDefiner _autoRebootDefiner = ContainerConfig.Container.Resolve<IAutoRebootDefiner>();
        private readonly ILogFileOpener _logFileOpener = ContainerConfig.Container.Resolve<ILogFileOpener>();
        private readonly IBrowserLinkOpener _browserLinkOpener = ContainerConfig.Container.Resolve<IBrowserLinkOpener>();
        private readonly IAppCloser _appCloser = ContainerConfig.Container.Resolve<IAppCloser>();

        private readonly OperationFinishModel _operationFinishModel;
        private bool _areDetailsDisplayed;

        public OperationFinishStageViewModel(OperationFinishPayLoad payLoad)
        {
            // The payload is kept as given, and FinishAsync later reads its reboot flag from it.
            OperationFinishPayLoad = payLoad;
            _operationFinishModel = _operationFinishModelCreator.Create(payLoad);
            // The bar step is fixed once here from the payload and never recomputed; the get-only
            // property holds it.
            AssignedBarStepType = _loadingBarStepTypeDefiner.Define(payLoad);

            FinishCmd = new AsyncCommand(FinishAsync);
            // Closing passes the command parameter through to the main window, while FinishAsync
            // closes with null.
            CloseAppCmd = new AsyncCommand<object>(obj => MainWindowViewModel.Instance.CloseAppAsync(obj));
            ShowDetailsCmd = new RelayCommand(() => AreDetailsDisplayed = !AreDetailsDisplayed);
            OpenErrorLogCmd = new AsyncCommand(_logFileOpener.OpenLogFileAsync);
            RebootWithAutoInstallCmd = new AsyncCommand(RebootWithAutoInstallAsync);
            // As the reboot button of the error stage: the operation is complete once the machine restarts.
            RebootNowCmd = new RelayCommand(() => _appCloser.CloseApp(andWindow: true, WinExitCodes.CompleteOperation, andRestart: true));
            // The address comes from the language resources inside the lambda, so it is read when
            // the button is pressed, not when the stage is built.
            OpenDownloadCenterCmd = new RelayCommand(() => _browserLinkOpener.OpenLinkInBrowser(Lang.Link_DownloadCenter));
        }

        /// <summary>
        /// Read by MainWindowViewModel when the app closes on this stage.
        /// </summary>
        public OperationFinishPayLoad OperationFinishPayLoad { get; }

        /// <summary>
        /// Done when the driver operation succeeded, otherwise None.
        /// </summary>
        public override LoadingBarStepType AssignedBarStepType { get; }

        #region Binding properties
        public string Header => _operationFinishModel.Header ?? string.Empty;

        public string Description => _operationFinishModel.Description ?? string.Empty;

        /// <summary>
        /// Each read with a null model list returns a new empty list.
        /// </summary>
        public IList<Component> Components => _operationFinishModel.Components ?? new List<Component>();

        public Thickness ContentMargin => _operationFinishModel.ContentMargin;

        public ImageSource HeaderIconImage => _operationFinishModel.HeaderIconImage;

        public bool IsHeaderIconVisible => _operationFinishModel.IsHeaderIconVisible;

        public bool IsCloseBtnVisible => _operationFinishModel.IsCloseBtnVisible;

        public bool IsErrorLogBtnVisible => _operationFinishModel.IsErrorLogBtnVisible;

        public bool IsFinishBtnVisible => _operationFinishModel.IsFinishBtnVisible;

        public bool IsShowDetailsBtnVisible => _operationFinishModel.IsShowDetailsBtnVisible;

        public bool IsRebootWithAutoInstallButtonVisible => _operationFinishModel.IsRebootWithAutoInstallButtonVisible;

        public bool IsRebootRequired => _operationFinishModel.IsRebootRequired;

        public bool IsDownloadCenterBtnVisible => _operationFinishModel.IsIntelDownloadCenterVisible;

        public bool IsIgccNextCheckboxVisible => _operationFinishModel.IsIgccNextCheckboxVisible;

        /// <summary>
        /// The checkbox state lives in the model, and FinishAsync reads it back through this
        /// property.
        /// </summary>
        public bool IsIgccNextCheckboxChecked
        {
            get => _operationFinishModel.IsIgccNextCheckboxChecked;
            set
            {
                _operationFinishModel.IsIgccNextCheckboxChecked = value;
                OnPropertyChanged(nameof(IsIgccNextCheckboxChecked));
            }
        }

        /// <summary>
        /// Whether the list of components with their results is shown.
        /// </summary>
        public bool AreDetailsDisplayed
        {
            // Details start hidden: the field defaults to false, and ShowDetailsCmd flips it.
            get => _areDetailsDisplayed;
            set
            {
                _areDetailsDisplayed = value;
                OnPropertyChanged(nameof(AreDetailsDisplayed));
            }
        }

        public ICommand FinishCmd { get; }
        public ICommand CloseAppCmd { get; }
        public ICommand ShowDetailsCmd { get; }
        public ICommand OpenErrorLogCmd { get; }
        public ICommand RebootWithAutoInstallCmd { get; }
        public ICommand RebootNowCmd { get; }
        public ICommand OpenDownloadCenterCmd { get; }
        #endregion

        private Task FinishAsync()
        {
            // The control app starts now, or after the reboot the operation asked for.
            if (IsIgccNextCheckboxVisible && IsIgccNextCheckboxChecked)
            {
                // The reboot flag passed on is the payload's, not the model's IsRebootRequired.
                _igccNextLauncher.Launch(OperationFinishPayLoad.RebootRequired);
            }

            // Closing follows in every case, whether or not the control app was launched, with no
            // command parameter.
            return MainWindowViewModel.Instance.CloseAppAsync(null);
        }

        /// <summary>
        /// A failure is only logged and nothing else changes, so the stage stays on screen and the
        /// user can pick another way out.
        /// </summary>
        private async Task RebootWithAutoInstallAsync()
        {
            // On success the app closes and the machine restarts, so only a failure comes back here.
            if (!await _autoRebootDefiner.ExecuteAutoRebootAsync().ConfigureAwait(true))
            {
                Logger.Error("Scheduling the automatic install after reboot failed.");
            }
        }
    }
}
