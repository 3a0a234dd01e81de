/*
 * Error view for a missing digital signature on a driver. It has a single OK button that closes
 * the app with WinExitCodes.DriverDigitalSignatureMissing. ExceptionViewLoader matches it through
 * HandledExceptionType.DriverDigitalSignatureMissing.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.MVVM.Common;
using Installer.Services.ApplicationServices.AppCloser;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader.Loaders
{
    public class DriverDigitalSignatureMissing : IExceptionViewable
    {
        private readonly IAppCloser _appCloser;
        public DriverDigitalSignatureMissing(IAppCloser appCloser)
        {
            _appCloser = appCloser;
        }
        public string Header => Lang.ExceptionView_DriverDigitalSignatureErrorHeader;

        public string Description => Lang.ExceptionView_DriverDigitalSignatureErrorDescription;

        /// <summary>
        /// A new dictionary is built on each read. The OK command reads ExitCode when it runs.
        /// </summary>
        public Dictionary<string, ICommand> Buttons => new Dictionary<string, ICommand>
        {
            {Lang.Common_OkLabel, new RelayCommand(() => _appCloser.CloseApp(true, ExitCode))}
        };

        /// <summary>
        /// A dedicated exit code, so this failure can be told apart from a generic Failure exit.
        /// </summary>
        public WinExitCodes ExitCode => WinExitCodes.DriverDigitalSignatureMissing;

        public HandledExceptionType HandledExceptionType => HandledExceptionType.DriverDigitalSignatureMissing;
    }
}
