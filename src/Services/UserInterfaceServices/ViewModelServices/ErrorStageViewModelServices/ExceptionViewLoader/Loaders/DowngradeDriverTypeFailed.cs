/*
 * Error view for a failed downgrade of the driver type. It offers a button that opens a localized
 * link in the browser, and a Close button that shuts the app with WinExitCodes.Failure.
 * ExceptionViewLoader finds it through HandledExceptionType.DowngradeDriverTypeFailed.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.MVVM.Common;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.UserInterfaceServices.Helpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader.Loaders
{
    public class DowngradeDriverTypeFailed : IExceptionViewable
    {
        private readonly IAppCloser _appCloser;
        private readonly IBrowserLinkOpener _browserLinkOpener;

        public DowngradeDriverTypeFailed(IAppCloser appCloser, IBrowserLinkOpener browserLinkOpener)
        {
            _appCloser = appCloser;
            _browserLinkOpener = browserLinkOpener;
        }

        public string Header => Lang.ExceptionView_DriverTypeDowngradeFailedHeader;

        public string Description => Lang.ExceptionView_DriverTypeDowngradeFailedDescription;

        /// <summary>
        /// A new dictionary and new commands are created on every read. The link button leaves the
        /// app running, and only Close ends it.
        /// </summary>
        public Dictionary<string, ICommand> Buttons => new Dictionary<string, ICommand>
        {
            {
                Lang.InventedName_IntelGraphicsDchDriversLabel, 
                new RelayCommand(() => _browserLinkOpener.OpenLinkInBrowser(Lang.Link_IntelGraphicsDchDrivers))
            },
            {
                Lang.Common_CloseLabel, 
                new RelayCommand(() => _appCloser.CloseApp(true, ExitCode))
            }
        };

        /// <summary>
        /// Failure feeds both the Close button and the exit-code line that ExceptionViewLoader
        /// appends to the description.
        /// </summary>
        public WinExitCodes ExitCode => WinExitCodes.Failure;

        public HandledExceptionType HandledExceptionType => HandledExceptionType.DowngradeDriverTypeFailed;
    }
}
