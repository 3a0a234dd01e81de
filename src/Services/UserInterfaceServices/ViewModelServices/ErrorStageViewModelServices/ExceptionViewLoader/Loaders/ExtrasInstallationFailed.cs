/*
 * Error view for a failed installation of the extras. It offers one Close button, which shuts the
 * app with WinExitCodes.Failure and an explicit false third argument. ExceptionViewLoader matches
 * it through HandledExceptionType.ExtrasInstallationFailed.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.MVVM.Common;
using Installer.Services.ApplicationServices.AppCloser;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader.Loaders
{
    public class ExtrasInstallationFailed : IExceptionViewable
    {
        private readonly IAppCloser _appCloser;

        public ExtrasInstallationFailed(IAppCloser appCloser)
        {
            _appCloser = appCloser;
        }

        public string Header => Lang.ExceptionView_ExtrasInstallationFailedHeader;

        public string Description => Lang.ExceptionView_ExtrasInstallationFailedDescription;

        /// <summary>
        /// A fresh dictionary is built on every read. Here CloseApp receives false explicitly as
        /// its third argument, unlike the two-argument calls in the signature views.
        /// </summary>
        public Dictionary<string, ICommand> Buttons => new Dictionary<string, ICommand>
        {
            {Lang.Common_CloseLabel, new RelayCommand(() => _appCloser.CloseApp(true, ExitCode, false))}
        };

        /// <summary>
        /// Shares the generic Failure exit code, so the exit code alone does not distinguish this
        /// case.
        /// </summary>
        public WinExitCodes ExitCode => WinExitCodes.Failure;

        public HandledExceptionType HandledExceptionType => HandledExceptionType.ExtrasInstallationFailed;
    }
}
