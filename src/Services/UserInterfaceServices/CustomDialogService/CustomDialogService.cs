using System;
using System.Collections.Generic;
using System.Windows;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.UserInterfaceServices.CustomDialogService
{
    /// <summary>
    /// Shows a modal window for a view model: the window type comes from Register, the window closes
    /// when the view model raises CloseRequested.
    /// </summary>
    public class CustomDialogService : ICustomDialogService
    {
        private readonly IDictionary<Type, Type> _viewTypesByViewModelType = new Dictionary<Type, Type>();
        private Window _owner;

        public void Register<TViewModel, TView>()
            where TViewModel : ICustomDialogClose
            where TView : ICustomDialog
        {
            // The indexer, not Add: callers register the same pair before every dialog.
            _viewTypesByViewModelType[typeof(TViewModel)] = typeof(TView);
        }

        /// <summary>
        /// Returns null when the dialog cannot be shown; the failure is logged.
        /// </summary>
        public bool? ShowDialog<TViewModel>(TViewModel viewModel)
            where TViewModel : ICustomDialogClose
        {
            try
            {
                var dialog = (ICustomDialog)Activator.CreateInstance(_viewTypesByViewModelType[typeof(TViewModel)]);

                EventHandler<CustomDialogClosedEventArgs> onCloseRequested = null;
                onCloseRequested = (sender, e) =>
                {
                    viewModel.CloseRequested -= onCloseRequested;
                    // Setting DialogResult on a modal window closes it and ends ShowDialog.
                    dialog.DialogResult = e.DialogResult;
                };
                viewModel.CloseRequested += onCloseRequested;

                dialog.DataContext = viewModel;

                // A window can own a dialog only once it has been shown.
                if (_owner != null && _owner.IsVisible)
                {
                    dialog.Owner = _owner;
                    dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                }
                else
                {
                    dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }

                return dialog.ShowDialog();
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while showing a dialog.");
            }

            return null;
        }

        public void SetOwner(Window owner)
        {
            _owner = owner;
        }
    }
}
