/*
 * Makes the finish screen's close button visible when the injected check reports that the blank
 * graphics driver operation did not succeed.
 */
using Installer.Models.InstallationStages;
using System;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters
{
    public class CloseBtnSetter : ISetter
    {
        private readonly IDriverOperationSucceedDefiner _driverOperationSucceedDefiner;

        public CloseBtnSetter(IDriverOperationSucceedDefiner driverOperationSucceedDefiner)
        {
            _driverOperationSucceedDefiner = driverOperationSucceedDefiner;
        }

        /// <summary>
        /// The null checks throw ArgumentNullException; when called from ElementsPropertiesSetter,
        /// that is logged and stops the remaining setters.
        /// </summary>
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

            // The flag is only ever set to true. On success the model's existing value is left
            // untouched, so a model that already holds true keeps it.
            if (!_driverOperationSucceedDefiner.IsOperationSucceed(operationFinishPayLoad))
            {
                operationFinishModel.IsCloseBtnVisible = true;
            }
        }
    }
}
