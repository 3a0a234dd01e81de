using Autofac;
using Installer.Models;
using Installer.MVVM.Common;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.UserInterfaceServices.ViewModelServices.MainWindowViewModelServices.BackgroundSelector;
using Installer.Utilities;
using Installer.Views;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Installer.Core.Resources.Languages;
using Installer.Core.Models.Enums;
using Installer.Core.Services.CommandLineArgsParser;

namespace Installer.ViewModels
{
	/// <summary>
	/// ViewModel containing the display logic for the StartWindow.
	/// </summary>
	public class StartWindowViewModel : INotifyPropertyChanged
	{
		#region Fields

		private readonly StartWindowModel _startWindowModel;

		// Services and Providers
		private readonly IAppCloser _appCloser = ContainerConfig.Container.Resolve<IAppCloser>();
		/// <summary>
		/// These are resolved when the view model is created, so the container must be built before
		/// this window's view model exists.
		/// </summary>
		private readonly IArgsParserService _argsParserService = ContainerConfig.Container.Resolve<IArgsParserService>();
		private readonly IBackgroundSelector _backgroundSelector = ContainerConfig.Container.Resolve<IBackgroundSelector>();

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public StartWindowViewModel()
		{
			// Commands
			CloseAppCmd = new RelayCommand(CloseApp);
			BeginInstallationAsyncCmd = new AsyncCommand(BeginInstallationAsync);

			// Model
			_startWindowModel = new StartWindowModel();
			// This runs after the model is created, because the label setters write into it.
			SetModel();
		}

		#endregion

		#region INotifyPropertyChanged Implementation

		/// <summary>
		/// Event triggered when value of property changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Properties
		//---------------------------------------------
		//--------------------PROPERTIES---------------
		//---------------------------------------------

		/// <summary>
		/// Command used for closing the app.
		/// </summary>
		public IRelayCommand CloseAppCmd { get; private set; }

		/// <summary>
		/// Command used for beginning installation/uninstallation process.
		/// </summary>
		public IAsyncCommand BeginInstallationAsyncCmd { get; private set; }

		/// <summary>
		/// Command performed when view with this VM model is loaded.
		/// </summary>
		public IAsyncCommand WindowLoadedAsyncCmd { get; private set; }


		// UI Labels:

		/// <summary>
		/// Application title to set in the <see cref="StartWindow"/>.
		/// </summary>
		public string ApplicationTitle
		{
			get => _startWindowModel.ApplicationTitle;
			set
			{
				_startWindowModel.ApplicationTitle = value;
				OnPropertyChanged(nameof(ApplicationTitle));
			}
		}

		/// <summary>
		/// Application name to set in the <see cref="StartWindow"/>.
		/// </summary>
		public string ApplicationName
		{
			get => _startWindowModel.ApplicationName;
			set
			{
				_startWindowModel.ApplicationName = value;
				OnPropertyChanged(nameof(ApplicationName));
			}
		}

		/// <summary>
		/// Label displayed on begin installation/uninstallation button.
		/// </summary>
		public string BeginOperationLabel
		{
			get => _startWindowModel.BeginOperationLabel;
			set
			{
				_startWindowModel.BeginOperationLabel = value;
				OnPropertyChanged(nameof(BeginOperationLabel));
			}
		}

		#endregion

		#region Methods

		//---------------------------------------------
		//---------------------METHODS-----------------
		//---------------------------------------------

		/// <summary>
		/// Method used for closing the application.
		/// </summary>
		private void CloseApp()
		{
			// Never ever ask for closing the windows. Because this action means canceling the installation/uninstallation.
			_appCloser.CloseApp(true, WinExitCodes.Ended_By_User_Canceling);
		}

		/// <summary>
		/// Method used for starting the installation/uninstallation process.
		/// </summary>
		private async Task BeginInstallationAsync()
		{
			// The order matters here. The first stage and its before-display tasks complete before
			// the main window gets its DataContext and is shown. The awaits keep the UI context
			// because windows are touched afterwards.
			MainWindowViewModel mainWindowVm = MainWindowViewModel.Instance;

			// Check if app should run in DynamicBackground
			bool canRunDynamicBackground = await _backgroundSelector.CanRunDynamicBackgroundAsync().ConfigureAwait(true);

			// Wait till initializing stages set which are processed before displaying .
			await mainWindowVm.InitializeViewModelAsync().ConfigureAwait(true);

			// Set Datacontext and start new View.
			App.InstallerMainWindow.DataContext = mainWindowVm;
			// After this, every window whose IsActive is false is closed, not only the
			// StartWindow. The main window must therefore be the active one at that point to stay
			// open.
			App.InstallerMainWindow.Show();

			// Dynamic background is set after display is shown, because of showing first display with static background - so user will see instant window switch - without loading the background.
			if (canRunDynamicBackground)
				mainWindowVm.DynamicBackground = true;
			
			// Finally close StartWindow
			Application.Current.Windows.OfType<Window>().Where(x => x.IsActive is false).ToList().ForEach(win => win?.Close());
		}

		//---------------------------------------------
		//--------------HELPER METHODS-----------------
		//---------------------------------------------

		/// <summary>
		/// Method used firing event when property value has been changed.
		/// </summary>
		/// param name="propertyName">Name of the property that has been updated.</param>
		private void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Method used for changing text of key labels on the StartWindow depending on if uninstaller or installer is running.
		/// </summary>
		private void SetModel()
		{
			// The Uninstall switch, read once at construction, chooses installer or uninstaller
			// wording for the title, name and begin button.
			if (_argsParserService.ParsedSwitches.Uninstall)
			{
				// Styling of UI for uninstaller.
				ApplicationTitle = Constants.UninstallerTitle;
				ApplicationName = Lang.InventedName_UninstallerNameLabel;
				BeginOperationLabel = Lang.Common_BeginUninstallationLabel;
			}
			else
			{
				// Styling of UI for installer
				ApplicationTitle = Constants.InstallerTitle;
				ApplicationName = Lang.InventedName_InstallerNameLabel;
				BeginOperationLabel = Lang.Common_BeginInstallationLabel;
			}
		}

		#endregion
	}
}
