/*
 * Error view for a missing digital signature on the extras. It has a single OK button that closes
 * the app with WinExitCodes.ExtrasDigitalSignatureMissing. ExceptionViewLoader selects it through
 * HandledExceptionType.ExtrasDigitalSignatureMissing.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.MVVM.Common;
using Installer.Services.ApplicationServices.AppCloser;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader.Loaders
{
    public class ExtrasDigitalSignatureMissing : IExceptionViewable
    {
        private readonly IAppCloser _appCloser;

        public ExtrasDigitalSignatureMissing(IAppCloser appCloser)
        {
            _appCloser = appCloser;
        }
        public string Header => Lang.ExceptionView_ExtrasDigitalSignatureErrorHeader;
        public string Description => Lang.ExceptionView_ExtrasDigitalSignatureErrorDescription;

        /// <summary>
        /// A new dictionary is created on each access. The OK button is the only way out of this
        /// view.
        /// </summary>
        public Dictionary<string, ICommand> Buttons => new Dictionary<string, ICommand>
        {
            { Lang.Common_OkLabel, new RelayCommand(() => _appCloser.CloseApp(true, ExitCode))}
        };

        /// <summary>
        /// A dedicated exit code separates this case from driver signature errors and from generic
        /// failures.
        /// </summary>
        public WinExitCodes ExitCode => WinExitCodes.ExtrasDigitalSignatureMissing;

        public HandledExceptionType HandledExceptionType => HandledExceptionType.ExtrasDigitalSignatureMissing;
    }
}
