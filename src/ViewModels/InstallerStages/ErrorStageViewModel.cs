using System.Collections.Generic;
using System.Windows.Input;
using Autofac;
using Installer.Core.Models.Enums;
using Installer.Models.Enums;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader;

namespace Installer.ViewModels.InstallerStages
{
    /// <summary>
    /// Error screen for a handled exception type: header, description and one button per entry of
    /// the loaded model. It may be built off the UI thread.
    /// </summary>
    public class ErrorStageViewModel : BaseViewModel
    {
        private readonly IExceptionViewLoader _exceptionViewLoader = ContainerConfig.Container.Resolve<IExceptionViewLoader>();

        private readonly ErrorStageModel _errorStageModel;

        public ErrorStageViewModel(HandledExceptionType exceptionType)
        {
            _errorStageModel = _exceptionViewLoader.GetLoadedExceptionModel(exceptionType);
        }

        /// <summary>
        /// The loading bar is hidden on an error.
        /// </summary>
        public override LoadingBarStepType AssignedBarStepType => LoadingBarStepType.None;

        public string Header => _errorStageModel.Header ?? string.Empty;

        public string Description => _errorStageModel.Description ?? string.Empty;

        /// <summary>
        /// Key = button label, value = what the button does.
        /// </summary>
        public Dictionary<string, ICommand> Buttons => _errorStageModel.Buttons ?? new Dictionary<string, ICommand>();
    }
}
