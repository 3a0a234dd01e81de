/*
 * Makes the finish button visible only when the blank graphics driver operation succeeded. It is
 * the counterpart of the close and error log buttons, which appear on failure.
 */
using Installer.Models.InstallationStages;
using System;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters
{
    public class FinishBtnSetter : ISetter
    {
        private readonly IDriverOperationSucceedDefiner _driverOperationSucceedDefiner;

        public FinishBtnSetter(IDriverOperationSucceedDefiner driverOperationSucceedDefiner)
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

            // On failure nothing is written, so the model's earlier value stays.
            if (_driverOperationSucceedDefiner.IsOperationSucceed(operationFinishPayLoad))
            {
                operationFinishModel.IsFinishBtnVisible = true;
            }
        }
    }
}
