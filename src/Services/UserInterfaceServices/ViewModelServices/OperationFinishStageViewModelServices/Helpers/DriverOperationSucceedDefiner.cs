/*
 * Judges the whole operation by the blank graphics driver components alone. It returns true as
 * soon as one of them has a result whose OperationResult is Success, and false in every other
 * case, including a null payload or an exception, which is logged. The check is recomputed from
 * the payload on each call.
 */
using System;
using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;
using Core = Installer.Core;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers
{
    public class DriverOperationSucceedDefiner : IDriverOperationSucceedDefiner
    {
        public bool IsOperationSucceed(OperationFinishPayLoad operationFinishPayLoad)
        {
            try
            {
                if (operationFinishPayLoad == null)
                {
                    throw new ArgumentNullException(nameof(operationFinishPayLoad));
                }

                // Returns on the first successful driver component. No driver component at all, or
                // only ones with null or non-success results, falls through to false.
                foreach (var installedComponent in operationFinishPayLoad.InstalledComponents)
                {
                    if (installedComponent is IGfxBlankComponent gfxBlankComponent)
                    {
                        var gfxBlankComponentResult = gfxBlankComponent.ComponentResult;

                        // The ?. turns a null result into a null comparison that is not equal to
                        // Success, so that component is skipped instead of throwing.
                        if (gfxBlankComponentResult?.OperationResult == Core.Models.Enums.OperationResult.Success)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while determining if operation succeed.");
            }
            return false;
        }
    }
}
