/*
 * Decides whether the finish screen offers the IgccNext checkbox. The checkbox is shown,
 * pre-checked and allowed to display only when three things hold: the operation is a plain
 * Install, some blank graphics driver component reports Success, and some IgccNext component
 * reports Success. Both scans use Any over InstalledComponents, so an empty list gives false. A
 * matching component whose result is null also counts as not succeeded.
 */
using Installer.Core.Models.Enums;
using Installer.Models.InstallationStages;
using System;
using System.Linq;
using Installer.Core.Models.Results;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters
{
    public class IgccNextLaunchSetter : ISetter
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

            // The && short-circuits, so the IgccNext scan runs only after a successful Install has
            // been found.
            if (IsGfxDriverUpdateSuccessful(operationFinishPayLoad) && IsIgccNextInstallationSuccessful(operationFinishPayLoad))
            {
                operationFinishModel.IsIgccNextCheckboxVisible = true;
                operationFinishModel.IsIgccNextCheckboxChecked = true;
                // The three flags are only raised together and are never cleared here. A failing
                // case leaves the model's earlier values in place.
                operationFinishModel.CanDisplayIgccNextCheckbox = true;
            }
        }

        /// <summary>
        /// Uses its own static scan rather than the injected definer, but applies the same rule:
        /// one successful blank driver component is enough.
        /// </summary>
        private static bool IsGfxDriverUpdateSuccessful(OperationFinishPayLoad operationFinishPayLoad)
        {
            // Only DeviceOperationType.Install qualifies. OnlineInstall, Reinstallation, Repair
            // and Uninstall all return false, even when the driver succeeded.
            if (operationFinishPayLoad.DeviceOperationType == DeviceOperationType.Install)
            {
                return operationFinishPayLoad.InstalledComponents.Any(c =>
                {
                    if (c is IGfxBlankComponent gfxBlankComponent)
                    {
                        var gfxBlankComponentResult = gfxBlankComponent.ComponentResult;

                        if (gfxBlankComponentResult == null)
                        {
                            return false;
                        }

                        return gfxBlankComponentResult.OperationResult == Core.Models.Enums.OperationResult.Success;
                    }

                    return false;
                });
            }

            return false;
        }

        private static bool IsIgccNextInstallationSuccessful(OperationFinishPayLoad operationFinishPayLoad)
        {
            return operationFinishPayLoad.InstalledComponents.Any(c =>
            {
                // An IgccNext component must also implement IResultDisplayable to be judged; one
                // that does not counts as failed.
                if (c is IIgccNextComponent)
                {
                    if (c is IResultDisplayable resultDisplayable)
                    {
                        var resultDisplayableResult = resultDisplayable.ComponentResult;

                        if (resultDisplayableResult == null)
                        {
                            return false;
                        }

                        return resultDisplayableResult.OperationResult == Core.Models.Enums.OperationResult.Success;
                    }
                }

                return false;
            });
        }
    }
}
