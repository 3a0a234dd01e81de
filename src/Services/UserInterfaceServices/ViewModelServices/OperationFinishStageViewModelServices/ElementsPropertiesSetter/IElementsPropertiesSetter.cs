/*
 * Declares Set, a void call that receives the finish payload together with the
 * OperationFinishModel to update.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter
{
    public interface IElementsPropertiesSetter
    {
        void Set(OperationFinishPayLoad operationFinishPayLoad, OperationFinishModel operationFinishModel);
    }
}
