/*
 * Exposes this window through ICustomDialog with explicit members that each forward to the Window
 * member of the same name. The dialog service can then show and position it without knowing its
 * type.
 */
using System.Windows;
using Installer.Services.UserInterfaceServices.CustomDialogService;

namespace Installer.Views
{
    public partial class WarningWindow : ICustomDialog
    {
        public WarningWindow() => InitializeComponent();

        #region Implementation of ICustomDialog

        object ICustomDialog.DataContext
        {
            get => DataContext;
            set => DataContext = value;
        }

        /// <summary>
        /// In WPF, setting DialogResult on a window opened with ShowDialog also closes it.
        /// </summary>
        bool? ICustomDialog.DialogResult
        {
            get => DialogResult;
            set => DialogResult = value;
        }

        Window ICustomDialog.Owner
        {
            get => Owner;
            set => Owner = value;
        }

        double ICustomDialog.Top
        {
            get => Top;
            set => Top = value;
        }

        double ICustomDialog.Left
        {
            get => Left;
            set => Left = value;
        }

        WindowStartupLocation ICustomDialog.WindowStartupLocation
        {
            get => WindowStartupLocation;
            set => WindowStartupLocation = value;
        }

        void ICustomDialog.Close() => Close();

        /// <summary>
        /// Blocks until the window closes and returns its DialogResult.
        /// </summary>
        bool? ICustomDialog.ShowDialog() => ShowDialog();

        #endregion
    }
}
