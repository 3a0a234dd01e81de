using System.Collections.Generic;
using Installer.Core.Models.Enums;
using System.Windows.Input;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader.Loaders
{
    /// <summary>
    /// Classes implementing it, load corresponding exception models. Moves some logic out of ExceptionViewLoader - one class should only do one thing.
    /// </summary>
    public interface IExceptionViewable
    {
        /// <summary>
        /// Exception type this loader serves; used to pick it in ExceptionViewLoader.
        /// </summary>
        HandledExceptionType HandledExceptionType { get; }

        string Header { get; }

        string Description { get; }

        /// <summary>
        /// Keys are button labels, values are commands run on click.
        /// </summary>
        Dictionary<string, ICommand> Buttons { get; }

        /// <summary>
        /// Exit code used when this error view is shown.
        /// </summary>
        WinExitCodes ExitCode { get; }
    }
}
