/*
 * Chooses the finish screen's header icon from two checks: whether the blank graphics driver
 * succeeded, and whether every other component succeeded. It shows a red cross or a yellow
 * exclamation mark. When both checks pass, it writes neither the image nor the visibility, so the
 * icon stays as the model already had it.
 */
using Installer.Models.InstallationStages;
using System;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;
using ResourcesConstants = Installer.Resources.ResourcesConstants;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters
{
    public class HeaderIconSetter : ISetter
    {
        private readonly IDriverOperationSucceedDefiner _driverOperationSucceedDefiner;
        private readonly IComponentsOperationSucceedDefiner _componentsOperationSucceedDefiner;

        public HeaderIconSetter(IDriverOperationSucceedDefiner driverOperationSucceedDefiner, IComponentsOperationSucceedDefiner componentsOperationSucceedDefiner)
        {
            _driverOperationSucceedDefiner = driverOperationSucceedDefiner;
            _componentsOperationSucceedDefiner = componentsOperationSucceedDefiner;
        }

        /// <summary>
        /// The driver check is asked first. The components check is consulted only when the driver
        /// succeeded.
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

            // A driver failure shows the red cross whatever the other components did; the yellow
            // mark is for failed components alone.
            if (!_driverOperationSucceedDefiner.IsOperationSucceed(operationFinishPayLoad))
            {
                operationFinishModel.HeaderIconImage = ResourcesConstants.RedCrossImg;
                operationFinishModel.IsHeaderIconVisible = true;
            }
            else if (!_componentsOperationSucceedDefiner.IsOperationSucceed(operationFinishPayLoad))
            {
                // Reached when the driver succeeded but ComponentsOperationSucceedDefiner returned
                // false. That happens for a non-driver component with a non-success result, one
                // that is not IResultDisplayable, or an exception inside that check.
                operationFinishModel.HeaderIconImage = ResourcesConstants.YellowExclamationMark;
                operationFinishModel.IsHeaderIconVisible = true;
            }
        }
    }
}
