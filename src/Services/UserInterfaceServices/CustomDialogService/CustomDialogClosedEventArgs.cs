using System;

namespace Installer.Services.UserInterfaceServices.CustomDialogService
{
    /// <summary>
    /// Carries the result a dialog view model asks its window to close with.
    /// </summary>
    public class CustomDialogClosedEventArgs : EventArgs
    {
        public CustomDialogClosedEventArgs(bool? dialogResult)
        {
            DialogResult = dialogResult;
        }

        public bool? DialogResult { get; }
    }
}
