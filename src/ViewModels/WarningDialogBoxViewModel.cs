using System.ComponentModel;
using Autofac;
using Installer.Core.Models.Enums;
using Installer.Models;
using Installer.MVVM.Common;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.UserInterfaceServices.CustomDialogService;

namespace Installer.ViewModels
{
	/// <summary>
	/// A ViewModel for the WarningDialogBox, allowing closing dialogbox when something went wrong, or user's decision is needed.
	/// </summary>
	public class WarningDialogBoxViewModel : ICustomDialogClose
	{
		#region Fields
		/// <summary>
		/// All label and visibility properties read and write this object directly.
		/// </summary>
		private readonly WarningDialogBoxModel _customDialogModel;

		// Services and Providers
		private readonly IAppCloser _appCloser = ContainerConfig.Container.Resolve<IAppCloser>();
		#endregion

		#region Constructors

		/// <summary>
		/// A constructor setting up needed model and properties.
		/// </summary>
		/// <param name="dialogModel">Model defining the look of the custom dialog</param>
		public WarningDialogBoxViewModel(WarningDialogBoxModel dialogModel)
		{
			// The model is not null-checked, so a null model makes every label and visibility
			// property throw when read.
			_customDialogModel = dialogModel;

			// Init Commands
			CloseAppCmd = new RelayCommand(() => _appCloser.CloseApp(true, WinExitCodes.Ended_By_User_Canceling));
			// Yes and No only raise CloseRequested. Closing the dialog is left to whoever handles
			// that event.
			YesCmd = new RelayCommand(Yes);
			NoCmd = new RelayCommand(No);
			// OK reuses Yes, so an OK dialog reports true.
			OkCmd = new RelayCommand(Yes);
			// Cancel reports no result to the caller. Like CloseAppCmd, it closes the whole app
			// with Ended_By_User_Canceling.
			CancelCmd = new RelayCommand(() => _appCloser.CloseApp(true, WinExitCodes.Ended_By_User_Canceling));
		}

		#endregion


		#region ICustomDialogClose Implementation

		/// <summary>
		/// Event triggered when custom dialog was requested to be closed.
		/// </summary>
		public event System.EventHandler<CustomDialogClosedEventArgs> CloseRequested;

		#endregion


		#region Properties

		/// <summary>
		/// Command for closing the app
		/// </summary>
		public IRelayCommand CloseAppCmd { get; }

		/// <summary>
		/// Command for "YES" button.
		/// </summary>
		public IRelayCommand YesCmd { get; }

		/// <summary>
		/// Command for "NO" button.
		/// </summary>
		public IRelayCommand NoCmd { get; }

		/// <summary>
		/// Command for "OK" button.
		/// </summary>
		public IRelayCommand OkCmd { get; }

		/// <summary>
		/// Command for "CANCEL" button.
		/// </summary>
		public IRelayCommand CancelCmd { get; }


		// UI Labels:

		/// <summary>
		/// Text displayed on the Header.
		/// </summary>
		public string DialogHeaderText
		{
			get => _customDialogModel.Header;
			set
			{
				_customDialogModel.Header = value;
				OnPropertyChanged(nameof(DialogHeaderText));
			}
		}

		/// <summary>
		/// Text displayed on the Description area.
		/// </summary>
		public string DialogDescriptionText
		{
			get => _customDialogModel.Description;
			set
			{
				_customDialogModel.Description = value;
				OnPropertyChanged(nameof(DialogDescriptionText));
			}
		}

		/// <summary>
		/// Flag indicating if "YES" button should be rendered.
		/// </summary>
		public bool IsYesButtonVisible
		{
			get => _customDialogModel.IsYesButtonVisible;
			set
			{
				_customDialogModel.IsYesButtonVisible = value;
				OnPropertyChanged(nameof(IsYesButtonVisible));
			}
		}

		/// <summary>
		/// Flag indicating if "NO" button should be rendered.
		/// </summary>
		public bool IsNoButtonVisible
		{
			get => _customDialogModel.IsNoButtonVisible;
			set
			{
				_customDialogModel.IsNoButtonVisible = value;
				OnPropertyChanged(nameof(IsNoButtonVisible));
			}
		}

		/// <summary>
		/// Flag indicating if "CANCEL" button should be rendered.
		/// </summary>
		public bool IsCancelButtonVisible
		{
			get => _customDialogModel.IsCancelButtonVisible;
			set
			{
				_customDialogModel.IsCancelButtonVisible = value;
				OnPropertyChanged(nameof(IsCancelButtonVisible));
			}
		}

		/// <summary>
		/// Flag indicating if "OK" button should be rendered.
		/// </summary>
		public bool IsOkButtonVisible
		{
			get => _customDialogModel.IsOkButtonVisible;
			set
			{
				_customDialogModel.IsOkButtonVisible = value;
				OnPropertyChanged(nameof(IsOkButtonVisible));
			}
		}

		#endregion

		#region INotifyPropertyChanged implementation (used for displaying proper label on UI)

		/// <summary>
		/// Event indicating if the properties' value on the UI has changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		// Create the OnPropertyChanged method to raise the event
		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion


		#region Methods

		/// <summary>
		/// Method notifying about requested close, with dialogResult set as true.
		/// </summary>
		private void Yes()
		{
			// With no subscriber, nothing is raised and the dialog stays open.
			CloseRequested?.Invoke(this, new CustomDialogClosedEventArgs(true));
		}

		/// <summary>
		/// Method notifying about requested close, with dialogResult set as false.
		/// </summary>
		private void No()
		{
			CloseRequested?.Invoke(this, new CustomDialogClosedEventArgs(false));
		}

		#endregion
	}
}
