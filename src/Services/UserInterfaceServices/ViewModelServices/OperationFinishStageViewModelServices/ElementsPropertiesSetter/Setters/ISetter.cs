/*
 * Same Set signature as IElementsPropertiesSetter, but unlike the consent-stage ISetter it has no
 * ordering property.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters
{
    public interface ISetter
    {
        void Set(OperationFinishPayLoad operationFinishPayLoad, OperationFinishModel operationFinishModel);
    }
}
