/*
 * Copies the payload's reboot-required value onto the finish screen model.
 */
using Installer.Models.InstallationStages;
using System;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters
{
    public class RebootRequiredBtnSetter : ISetter
    {
        public void Set(OperationFinishPayLoad operationFinishPayLoad, OperationFinishModel operationFinishModel)
        {
            if (operationFinishPayLoad == null)
            {
                throw new ArgumentNullException(nameof(operationFinishPayLoad));
            }

            if (operationFinishModel == null)
            {
                throw new ArgumentNullException(nameof(operationFinishModel));
            }

            // Assigns in both directions, so a false payload value clears a true flag already on
            // the model.
            operationFinishModel.IsRebootRequired = operationFinishPayLoad.RebootRequired;
        }
    }
}
