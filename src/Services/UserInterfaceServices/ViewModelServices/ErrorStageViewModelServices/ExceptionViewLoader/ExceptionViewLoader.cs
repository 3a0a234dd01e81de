/*
 * Builds the model for the error stage for a handled exception type. It picks the first registered
 * IExceptionViewable whose HandledExceptionType matches, then copies that viewable's header and
 * buttons. Its description gets a line with the installer exit code, which IAppExitCodeSelector
 * derives from the viewable's WinExitCodes value. If no viewable matches, or if any step throws,
 * the exception is logged. A generic installation-failed model is then returned instead, with a
 * single OK button that closes the app using WinExitCodes.Failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;
using Installer.MVVM.Common;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.ApplicationServices.AppExitCodeSelector;
using Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader.Loaders;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader
{
    public class ExceptionViewLoader : IExceptionViewLoader
    {
        /// <summary>
        /// Registered error views that are searched in enumeration order. If two share a
        /// HandledExceptionType, the earlier one wins.
        /// </summary>
        private readonly IEnumerable<IExceptionViewable> _exceptionViewables;
        private readonly IAppCloser _appCloser;
        private readonly IAppExitCodeSelector _appExitCodeSelector;

        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException at
        /// construction.
        /// </summary>
        public ExceptionViewLoader(IEnumerable<IExceptionViewable> exceptionViewables, IAppCloser appCloser, IAppExitCodeSelector appExitCodeSelector)
        {
            _exceptionViewables = exceptionViewables ?? throw new ArgumentNullException(nameof(exceptionViewables));
            _appCloser = appCloser ?? throw new ArgumentNullException(nameof(appCloser));
            _appExitCodeSelector = appExitCodeSelector ?? throw new ArgumentNullException(nameof(appExitCodeSelector));
        }

        public ErrorStageModel GetLoadedExceptionModel(HandledExceptionType exceptionType)
        {
            try
            {
                // First throws InvalidOperationException when nothing matches. That exception
                // lands in the catch below and yields the fallback model, so an unregistered type
                // still shows a screen.
                var elementByExceptionType = _exceptionViewables.First(c => c.HandledExceptionType.Equals(exceptionType));

                return new ErrorStageModel
                {
                    Header = elementByExceptionType.Header,
                    Description = GetFinalDescription(elementByExceptionType),
                    Buttons = elementByExceptionType.Buttons,
                    ExitCode = (int)elementByExceptionType.ExitCode
                };
            }
            catch (Exception e)
            {
                // Logging here is the only trace of the failure. The caller always receives a
                // model, never an exception.
                Logger.Exception(e);
            }

            // Fallback screen. Its OK command passes false as the third CloseApp argument.
            return new ErrorStageModel
            {
                Header = Lang.ExceptionView_InstallationFailedHeader,
                Description = Lang.ExceptionView_InstallationFailedDescription,
                Buttons = new Dictionary<string, System.Windows.Input.ICommand>
                {
                    {
                        Lang.Common_OkLabel,
                        new RelayCommand(() => _appCloser.CloseApp(true, WinExitCodes.Failure, false))
                    }
                }
            };
        }

        /// <summary>
        /// Appends an exit-code line to the viewable's description. For example, description "D",
        /// prefix "P" and a selector result of 5 give "D\nP 5.".
        /// </summary>
        private string GetFinalDescription(IExceptionViewable exceptionLoader)
        {
            var mainMsg = exceptionLoader.Description;
            // The exit code shown is translated through the selector, not printed as the enum
            // value.
            var createdExitCode = _appExitCodeSelector.GetExitCode(exceptionLoader.ExitCode);

            return $"{mainMsg}\n{Lang.ExceptionView_InstallerExitCodePrefix} {createdExitCode}.";
        }
    }
}
