using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Input;
using Autofac;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;
using Installer.Models;
using Installer.Models.Enums;
using Installer.MVVM.Common;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.ApplicationServices.AppStartupPreparer.Helpers;
using Installer.Services.UserInterfaceServices;
using Installer.Services.UserInterfaceServices.CustomDialogService;
using Installer.Services.UserInterfaceServices.Helpers;
using Installer.Utilities;
using Installer.ViewModels.InstallerStages;
using Installer.ViewModels.InstallerStages.Interfaces;
using Installer.Views;

namespace Installer.ViewModels
{
	/// <summary>
	/// ViewModel containing installation step for the MainWindow.
	/// Singleton, because multiple instances of this object are not allowed, shared instance instead is used.
	/// </summary>
	public class MainWindowViewModel : SingletonBase<MainWindowViewModel>, INotifyPropertyChanged, IDisposable
	{
		#region Fields

		/// <summary>
		/// Timer used for handling moment when new advertisement/background should be used.
		/// </summary>
		public readonly Timer AdvertisementsChangeTimer = new Timer();

		private readonly MainWindowModel _mainWindowModel;

		/// <summary>
		/// Field initializers resolve from ContainerConfig.Container when the instance is created,
		/// so the container must already be built before Instance is first used.
		/// </summary>
		private readonly IArgsParserService _argsParserService = ContainerConfig.Container.Resolve<IArgsParserService>();
		private readonly IAppCloser _appCloser = ContainerConfig.Container.Resolve<IAppCloser>();
		private readonly ISystemStartupConfigurator _systemStartupConfigurator = ContainerConfig.Container.Resolve<ISystemStartupConfigurator>();
		private readonly IInstallerVersionDefiner _installerVersionDefiner = ContainerConfig.Container.Resolve<IInstallerVersionDefiner>();

		private BaseViewModel _viewModel;
		private BaseViewModel _previousViewModel;

		private bool _disposedValue;

		private bool _dynamicBackground;
		#endregion


		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public MainWindowViewModel()
		{
			// The model must exist before SetUninstallerProperties runs, because its setters write
			// into it.
			_mainWindowModel = new MainWindowModel();
			CloseAppCmd = new AsyncCommand<object>(CloseAppAsync);
			SetUninstallerProperties();
		}

		#endregion

		#region INotifyPropertyChanged Implementation

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Properties

		/// <summary>
		/// Currently displayed stage of module installation/uninstallation process.
		/// </summary>
		public BaseViewModel CurrentInstallationStage
		{
			get => _viewModel;
			set
			{
				// A null stage is ignored: the current stage, the previous stage and the loading
				// bar stay as they were, and no change is raised.
				if (value == null)
					return;

				// On the first assignment _viewModel is still null, and the
				// PreviousInstallationStage setter ignores null.
				PreviousInstallationStage = _viewModel;
				_viewModel = value;
				// This must run after the previous stage is stored, because that setter also
				// applies the old stage's bar step. This call then overrides it, so the bar ends
				// on the new stage's step.
				SetLoadingBarStep(_viewModel.AssignedBarStepType);

				OnPropertyChanged(nameof(CurrentInstallationStage));
			}
		}

		/// <summary>
		/// Previously displayed stage of module installation/uninstallation process.
		/// </summary>
		public BaseViewModel PreviousInstallationStage
		{
			get => _previousViewModel;
			set
			{
				// Null is ignored, so the previous stage can be replaced but never cleared.
				if (value == null)
					return;
				
				_previousViewModel = value;
				// When called from CurrentInstallationStage, this bar step lasts only until the
				// new stage's step is applied right after.
				SetLoadingBarStep(_previousViewModel.AssignedBarStepType);

				OnPropertyChanged(nameof(PreviousInstallationStage));
			}
		}

		/// <summary>
		/// Command used for closing the app.
		/// </summary>
		public ICommand CloseAppCmd { get; private set; }

		/// <summary>
		/// Flag indicating if indicator 'PreInstall' in 'LoadingBar' should be considered as currently processed.
		/// </summary>
		public bool IsPreInstallStep
		{
			get => _mainWindowModel.IsPreInstallStep;
			set
			{
				_mainWindowModel.IsPreInstallStep = value;
				OnPropertyChanged(nameof(IsPreInstallStep));
			}
		}

		/// <summary>
		/// Flag indicating if indicator 'Setup' in 'LoadingBar' should be considered as currently processed.
		/// </summary>
		public bool IsSetupStep
		{
			get => _mainWindowModel.IsSetupStep;
			set
			{
				_mainWindowModel.IsSetupStep = value;
				OnPropertyChanged(nameof(IsSetupStep));
			}
		}

		/// <summary>
		/// Flag indicating if indicator 'Install' in 'LoadingBar' should be considered as currently processed.
		/// </summary>
		public bool IsInstallStep
		{
			get => _mainWindowModel.IsInstallStep;
			set
			{
				_mainWindowModel.IsInstallStep = value;
				OnPropertyChanged(nameof(IsInstallStep));
			}
		}

		/// <summary>
		/// Flag indicating if indicator 'Done' in 'LoadingBar' should be considered as currently processed.
		/// </summary>
		public bool IsDoneStep
		{
			get => _mainWindowModel.IsDoneStep;
			set
			{
				_mainWindowModel.IsDoneStep = value;
				OnPropertyChanged(nameof(IsDoneStep));
			}
		}

		/// <summary>
		/// Flag indicating if <see cref="UserControls.LoadingBar"/> should be visible.
		/// </summary>
		public bool IsLoadingBar
		{
			get => _mainWindowModel.IsLoadingBar;
			set
			{
				_mainWindowModel.IsLoadingBar = value;
				OnPropertyChanged(nameof(IsLoadingBar));
			}
		}

		/// <summary>
		/// Displayed version of Installer/Uninstaller.
		/// </summary>
		public string Version
		{
			get => _mainWindowModel.Version;
			set
			{
				_mainWindowModel.Version = value;
				OnPropertyChanged(nameof(Version));
			}
		}

		/// <summary>
		/// Application title to set in the <see cref="MainWindow"/>.
		/// </summary>
		public string ApplicationTitle
		{
			get => _mainWindowModel.ApplicationTitle;
			set
			{
				_mainWindowModel.ApplicationTitle = value;
				OnPropertyChanged(nameof(ApplicationTitle));
			}
		}

		/// <summary>
		/// Application name to set in the <see cref="MainWindow"/>.
		/// </summary>
		public string ApplicationName
		{
			get => _mainWindowModel.ApplicationName;
			set
			{
				_mainWindowModel.ApplicationName = value;
				OnPropertyChanged(nameof(ApplicationName));
			}
		}

		/// <summary>
		/// Version of installer.
		/// </summary>
		public string InstallerVersion
		{
			get => _mainWindowModel.InstallerVersion;
			set
			{
				// Null or empty is ignored, so a version shown once cannot be cleared through this
				// property.
				if (string.IsNullOrEmpty(value))
					return;
				
				_mainWindowModel.InstallerVersion = value;
				OnPropertyChanged(nameof(InstallerVersion));
			}
		}

		/// <summary>
		/// Label displayed as a PreInstall step in the LoadingBar.
		/// </summary>
		public string PreInstallStepLabel
		{
			get => _mainWindowModel.PreInstallStepLabel;
			set
			{
				_mainWindowModel.PreInstallStepLabel = value;
				OnPropertyChanged(nameof(PreInstallStepLabel));
			}
		}

		/// <summary>
		/// Label displayed as an Install step in the LoadingBar.
		/// </summary>
		public string InstallStepLabel
		{
			get => _mainWindowModel.InstallStepLabel;
			set
			{
				_mainWindowModel.InstallStepLabel = value;
				OnPropertyChanged(nameof(InstallStepLabel));
			}
		}

		/// <summary>
		/// Label displayed as a Setup step in the LoadingBar.
		/// </summary>
		public string SetupStepLabel
		{
			get => _mainWindowModel.SetupStepLabel;
			set
			{
				_mainWindowModel.SetupStepLabel = value;
				OnPropertyChanged(nameof(SetupStepLabel));
			}
		}

		/// <summary>
		/// Indicates if application should run with dynamic background.
		/// </summary>
		public bool DynamicBackground
		{
			get => _dynamicBackground;
			set
			{
				_dynamicBackground = value;
				OnPropertyChanged(nameof(DynamicBackground));
			}
		}

		#endregion

		#region Methods

		// Method used for displaying a dialogBox and returning a result based on user input.
		public static bool? DisplayDialog(WarningDialogBoxModel dialogModel)
		{
			var dialogService = ContainerConfig.Container.Resolve<ICustomDialogService>();

			// The owner is whatever Application.Current.MainWindow is at the moment of the call.
			dialogService.SetOwner(System.Windows.Application.Current.MainWindow);

			dialogService.Register<WarningDialogBoxViewModel, WarningWindow>();
			WarningDialogBoxViewModel vm = new WarningDialogBoxViewModel(dialogModel);

			// Yes and OK raise CloseRequested with true and No with false. The caller below treats
			// anything but true as declined.
			return dialogService.ShowDialog(vm);
		}

		/// <summary>
		/// Method used for initializing this view model, it is done to assure that async operation will be finished when starting the application.
		/// </summary>
		/// <remarks>
		/// Method passed to displayed stage method should be asynchronous (async Task), because of that lack of await for displaying, a "TermsAndConditionsStageViewModel" is used here.
		/// </remarks>
		public Task InitializeViewModelAsync()
		{
			// DisplayStageAsync logs and swallows its own exceptions, so this task does not fault
			// even if the first stage fails.
			return DisplayStageAsync(new TermsAndConditionsStageViewModel());
		}

		/// <summary>
		/// Method used for closing the app when installation/uninstallation was completed and setting up chosen RebootStrategy.
		/// </summary>
		public async Task CloseWhenCompleteAsync(DeviceOperationType deviceOperationType, bool isRebootRequired)
		{
			// If RunOnce task was prepared in AutoInstallMode "InstallationStage" and run for the first time and it was kept after it run => InstallationStage finished. Return exit code 2.
			if (_argsParserService.ParsedSwitches.AutoInstallMode?.Contains(Constants.AutoInstallMode_InstallationStage_StartInstallation, StringComparison.OrdinalIgnoreCase) == true &&
				isRebootRequired)
			{
				// Because of ConfigureAwait(false), the CloseApp calls after this await may run
				// off the UI thread.
				var taskConfiguratorSucceeded = await _systemStartupConfigurator.ConfigureRunOnceTaskForAutoInstallAsync(deviceOperationType, Constants.AutoInstallMode_InstallationStage_Completed).ConfigureAwait(false);
				if (taskConfiguratorSucceeded)
				{
					// If configuring the RunOnce task fails, nothing closes here and execution
					// continues to the ordinary close below.
					_appCloser.CloseApp(andWindow: true, WinExitCodes.Successfully_Installed_Partially, andRestart: true);
				}
			}

			// Just restart, no construction of exit code.
			if (_argsParserService.ParsedSwitches.RebootRequired)
			{
				// The third argument is andRestart.
				_appCloser.CloseApp(andWindow: true, WinExitCodes.Successfully_Installed_And_Rebooted, true);
			}
			else
			{
				// This branch runs without the RebootRequired switch. A needed reboot is reported
				// as Requested_Reboot and the app is not restarted. Otherwise the exit code is
				// Successfully_Installed_And_Rebooted.
				WinExitCodes exitCode = isRebootRequired ? WinExitCodes.Requested_Reboot : WinExitCodes.Successfully_Installed_And_Rebooted;

				_appCloser.CloseApp(andWindow: true, exitCode, andRestart: false);
			}
		}

		/// <summary>
		/// Method used for closing the app.
		/// </summary>
		public async Task CloseAppAsync(object parameter)
		{
			// Every path except a declined cancel reaches the Unexpected_Error close after this
			// block. That happens whenever an earlier CloseApp returns, or when anything here
			// throws and is logged.
			try
			{
				// Closing process (when operation was finished and RebootStrategy has been computed).
				if (CurrentInstallationStage is OperationFinishStageViewModel operationFinishStageViewModel)
				{
					var deviceOperationType = operationFinishStageViewModel.OperationFinishPayLoad.DeviceOperationType;
					var rebootRequired = operationFinishStageViewModel.OperationFinishPayLoad.RebootRequired;
					await CloseWhenCompleteAsync(deviceOperationType, rebootRequired).ConfigureAwait(false);
				}

				// Cancelation process
				else if (CurrentInstallationStage is ProgressBarViewModel)
				{
					// Only an explicit true cancels. False or null returns without closing and
					// leaves the stage running.
					bool? cancelResult = DisplayAndGetCancelConfirmationWarningView();
					if (cancelResult.HasValue && cancelResult.Value)
						_appCloser.CloseApp(true, WinExitCodes.Ended_By_User_Canceling);
					else
						return;
				}

				// Any other Close app request is treated as a cancelling operation.
				else
				{
					// This branch also covers a null current stage, for example a close request
					// before the first stage is displayed.
					_appCloser.CloseApp(true, WinExitCodes.Ended_By_User_Canceling);
				}
			}
			catch (Exception exc)
			{
				// It is never case, but just in case - force exit on exception thrown in closing process
				Logger.Exception(exc, "Something went wrong while closing app.");
			}

			// Just in case. Control should never be passed here. But if is, below code will shut the app anyway.
			_appCloser.CloseApp(true, WinExitCodes.Unexpected_Error);
		}

		/// <summary>
		/// Method used for displaying new stage passed into method.
		/// </summary>
		/// <param name="installationStage"><see cref="BaseViewModel"/> containing new view to display.</param>
		public async Task DisplayStageAsync(BaseViewModel installationStage)
		{
			try
			{
				// The exception is caught just below, so a null stage is only logged and nothing
				// changes.
				if (installationStage == null)
					throw new ArgumentNullException(nameof(installationStage));

				// Check if stage has any methods to run before displaying. If so - calls them.
				if (installationStage is IStageWithTasksBeforeDisplaying toDisplayWithMethods)
				{
					// Tasks run in list order, each awaited before the next. Keeping the captured
					// context keeps the stage assignment below on the UI thread. If one throws,
					// the remaining tasks are skipped and the stage is not displayed.
					foreach (var method in toDisplayWithMethods.BeforeDisplayingTasksAsync)
					{
						// Wait here, because for example a LineReader we should assure that installing file on a machine has started in proper time.
						await method().ConfigureAwait(true);
					}
				}

				// The version is set before the stage is assigned, so it is already in place when
				// the view appears.
				SetInstallerVersionIfNeeded(installationStage);
				CurrentInstallationStage = installationStage;

				// Check if stage has any methods to run after displaying. If so - calls them.
				if (CurrentInstallationStage is IStageWithTasksAfterDisplaying displayedWithTasks)
				{
					// Call methods
					foreach (var method in displayedWithTasks.AfterDisplayingTasksAsync)
					{
						// Wait here, because for example a LineReader we should assure that installing file on a machine has started in proper time.
						await method().ConfigureAwait(true);
					}
				}
			}
			catch (Exception exc)
			{
				// Failures from any before- or after-display task end here. Later tasks of the
				// same stage are not run.
				Logger.Exception(exc);
			}
		}

		#region IDisposable implementation

		/// <summary>
		/// Implementing Dispose pattern.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Repeated calls do nothing.
			if (!_disposedValue)
			{
				// Only the timer is released, and only when called with true.
				if (disposing)
					AdvertisementsChangeTimer?.Dispose();

				_disposedValue = true;
			}
		}

		#endregion

		#region Private helper methods

		/// <summary>
		/// Method used for showing dialogBox with user desire of cancelling installation process.
		/// </summary>
		/// <returns>True if user wants to cancel operation, otherwise - false</returns>
		private static bool? DisplayAndGetCancelConfirmationWarningView()
		{
			var dialogModel = new WarningDialogBoxModel()
			{
				Header = Lang.UniversalDialogBox_InstallerProcessCancelationHeader,
				Description = Lang.UniversalDialogBox_DoYouWantToCancelInstallationQuestion,
				IsYesButtonVisible = true,
				IsNoButtonVisible = true,
			};

			return DisplayDialog(dialogModel);
		}

		/// <summary>
		/// Method used firing event when property changed its state.
		/// </summary>
		/// param name="propertyName">Name of the property that changed its state.</param>
		private void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Method used for selecting proper setup of "LoadingBar" depending on passed "LoadingBarStepType" enum type.
		/// </summary>
		/// <param name="loadingBarStep">Type of bar to display</param>
		private void SetLoadingBarStep(LoadingBarStepType loadingBarStep)
		{
			// Specifying which special indicator (PreInstall/Install, Done, None) should be visible while displaying specified bar.
			switch (loadingBarStep)
			{
				// Each chained assignment sets the step flag first, then IsLoadingBar, and each
				// raises its own change.
				case LoadingBarStepType.PreInstall:
					IsLoadingBar = IsPreInstallStep = true;
					IsSetupStep = IsInstallStep = IsDoneStep = false;
					break;
				case LoadingBarStepType.Setup:
					IsLoadingBar = IsSetupStep = true;
					IsPreInstallStep = IsInstallStep = IsDoneStep = false;
					break;
				case LoadingBarStepType.Install:
					IsLoadingBar = IsInstallStep = true;
					IsPreInstallStep = IsSetupStep = IsDoneStep = false;
					break;
				case LoadingBarStepType.Done:
					IsLoadingBar = IsDoneStep = true;
					IsPreInstallStep = IsSetupStep = IsInstallStep = false;
					break;
				// None only hides the bar and leaves the step flags as they were.
				case LoadingBarStepType.None:
					IsLoadingBar = false;
					break;
				// An unlisted value throws. When reached from DisplayStageAsync, it is caught and
				// logged there.
				default:
					throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Method sets current installer version, if display stage is one of "ErrorStage" or "OperationFinishStage".
		/// </summary>
		private void SetInstallerVersionIfNeeded(BaseViewModel viewModel)
		{
			if (viewModel is ErrorStageViewModel || viewModel is OperationFinishStageViewModel)
			{
				// Example: version 1.2.0 gives "v1.2.0". A null version gives an empty string,
				// which the InstallerVersion setter ignores, so any earlier text stays.
				var ver = _installerVersionDefiner.InstallerVersion?.ToString() ?? string.Empty;

				InstallerVersion = string.IsNullOrEmpty(ver) ? string.Empty : $"v{ver}";
			}
		}

		/// <summary>
		/// Method used for changing text of key labels on the MainWindow depending on if uninstaller or installer is running.
		/// </summary>
		private void SetUninstallerProperties()
		{
			// The switch is read once at construction; the labels are not refreshed afterwards.
			if (_argsParserService.ParsedSwitches.Uninstall)
			{
				// Styling of UI for uninstaller.
				ApplicationTitle = Constants.UninstallerTitle;
				ApplicationName = Lang.InventedName_UninstallerNameLabel;
				PreInstallStepLabel = Lang.LoadingBarStep_PreUninstall;
				InstallStepLabel = Lang.LoadingBarStep_Uninstall;
				SetupStepLabel = Lang.LoadingBarStep_Configure;
			}
			else
			{
				// Styling of UI for installer
				ApplicationTitle = Constants.InstallerTitle;
				ApplicationName = Lang.InventedName_InstallerNameLabel;
				PreInstallStepLabel = Lang.LoadingBarStep_PreInstall;
				InstallStepLabel = Lang.LoadingBarStep_Install;
				SetupStepLabel = Lang.LoadingBarStep_Setup;
			}
		}

		#endregion

		#endregion
	}
}
