/*
 * Makes the finish screen's details button visible only when the blank graphics driver operation
 * succeeded.
 */
using Installer.Models.InstallationStages;
using System;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters
{
    public class ShowDetailsBtnSetter : ISetter
    {
        private readonly IDriverOperationSucceedDefiner _driverOperationSucceedDefiner;

        public ShowDetailsBtnSetter(IDriverOperationSucceedDefiner driverOperationSucceedDefiner)
        {
            _driverOperationSucceedDefiner = driverOperationSucceedDefiner;
        }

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

            // On failure, or for a null payload, the model's earlier value is left unchanged.
            if (_driverOperationSucceedDefiner.IsOperationSucceed(operationFinishPayLoad))
            {
                operationFinishModel.IsShowDetailsBtnVisible = true;
            }
        }
    }
}
