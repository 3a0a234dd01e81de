/*
 * Positions the finish screen's content by assigning one of two fixed WPF margins. The margin
 * depends on whether the blank graphics driver operation succeeded.
 */
using Installer.Models.InstallationStages;
using System;
using System.Windows;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters
{
    public class ContentMarginSetter : ISetter
    {
        private readonly IDriverOperationSucceedDefiner _driverOperationSucceedDefiner;

        public ContentMarginSetter(IDriverOperationSucceedDefiner driverOperationSucceedDefiner)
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

            // Unlike the flag setters, this assigns on both outcomes. Success gives left 225 and
            // top 155. Failure gives left 133 and top 251, so the content sits 92 units further
            // left and 96 lower. Right stays 48 and bottom 0 in both cases.
            operationFinishModel.ContentMargin = _driverOperationSucceedDefiner.IsOperationSucceed(operationFinishPayLoad)
                ? new Thickness(left: 225, top: 155, right: 48, bottom: 0)
                : new Thickness(left: 133, top: 251, right: 48, bottom: 0);
        }
    }
}
