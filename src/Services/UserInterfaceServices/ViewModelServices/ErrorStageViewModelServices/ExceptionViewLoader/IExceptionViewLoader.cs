/*
 * Declares GetLoadedExceptionModel, which maps a HandledExceptionType to an ErrorStageModel.
 */
using Installer.Core.Models.Enums;
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader
{
    public interface IExceptionViewLoader
    {
        ErrorStageModel GetLoadedExceptionModel(HandledExceptionType exceptionType);
    }
}
