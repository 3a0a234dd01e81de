/*
 * Shows the download center entry on the finish screen after an uninstall, whatever that
 * uninstall's result.
 */
using Installer.Core.Models.Enums;
using Installer.Models.InstallationStages;
using System;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters
{
    public class IntelDownloadCenterBtnSetter : ISetter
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

            // Only Uninstall raises the flag. Other operation types leave the model's value as it
            // was.
            if (operationFinishPayLoad.DeviceOperationType == DeviceOperationType.Uninstall)
            {
                operationFinishModel.IsIntelDownloadCenterVisible = true;
            }
        }
    }
}
