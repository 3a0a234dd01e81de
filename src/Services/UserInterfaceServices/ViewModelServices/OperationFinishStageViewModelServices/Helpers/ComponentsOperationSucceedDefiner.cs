/*
 * Reports whether every component other than the blank graphics driver finished successfully. It
 * is used next to the driver check to tell a partial success from a full one.
 */
using System;
using System.Linq;
using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers
{
    public class ComponentsOperationSucceedDefiner : IComponentsOperationSucceedDefiner
    {
        public bool IsOperationSucceed(OperationFinishPayLoad operationFinishPayLoad)
        {
            try
            {
                if (operationFinishPayLoad == null)
                {
                    throw new ArgumentNullException(nameof(operationFinishPayLoad));
                }

                // All over an empty sequence is true, so a payload with no components, or with
                // only driver components, counts as succeeded. A null payload or any exception is
                // logged and counts as failed.
                return operationFinishPayLoad.InstalledComponents
                    .Where(c => c is not IGfxBlankComponent)
                    .All(IsComponentInstallationSucceed);
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while determining if components operation succeed.");
            }
            return false;
        }

        private static bool IsComponentInstallationSucceed(IComponent component)
        {
            // A null result counts as success here, unlike the IgccNext check, where null means
            // not succeeded. A component that is not IResultDisplayable counts as failure.
            if (component is IResultDisplayable resultDisplayable)
            {
                return resultDisplayable.ComponentResult == null
                    || resultDisplayable.ComponentResult.OperationResult == Core.Models.Enums.OperationResult.Success;
            }

            return false;
        }
    }
}
