using System;
using System.Windows;
using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;
using Installer.ViewModels;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Helpers
{
    /// <summary>
    /// Shows the dialog through <see cref="MainWindowViewModel.DisplayDialog"/> on the UI thread.
    /// </summary>
    public class ProtectorDialogDisplayer : IProtectorDialogDisplayer
    {
        public bool AskToContinue(PreProtectionBrokenModel model)
        {
            try
            {
                // The checks continue off the UI thread, and the dialog needs it.
                return Application.Current.Dispatcher.Invoke(() => MainWindowViewModel.DisplayDialog(model)) == true;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while showing the pre-install warning dialog.");
                return false;
            }
        }
    }
}
