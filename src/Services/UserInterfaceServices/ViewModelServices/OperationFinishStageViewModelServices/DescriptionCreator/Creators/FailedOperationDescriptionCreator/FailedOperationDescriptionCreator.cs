/*
 * Chooses the description shown after a failed operation. If the payload holds a graphics blank
 * component whose result is a DriverResult with a Windows API return code, the description comes
 * from IWinErrorCodeDetailsCreator. Every other case uses IGeneralCreator for the payload's
 * operation type. A null payload or any exception is logged, and the fatal-failure description is
 * returned.
 */
using System;
using System.Linq;
using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator.Creators.FailedOperationDescriptionCreator.Creators;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator.Creators.FailedOperationDescriptionCreator
{
    public class FailedOperationDescriptionCreator : IFailedOperationDescriptionCreator
    {
        private readonly IGeneralCreator _generalCreator;
        private readonly IWinErrorCodeDetailsCreator _winErrorCodeDetailsCreator;

        public FailedOperationDescriptionCreator(IGeneralCreator generalCreator, IWinErrorCodeDetailsCreator winErrorCodeDetailsCreator)
        {
            _generalCreator = generalCreator;
            _winErrorCodeDetailsCreator = winErrorCodeDetailsCreator;
        }

        public string Create(OperationFinishPayLoad operationFinishPayLoad)
        {
            try
            {
                if (operationFinishPayLoad == null)
                {
                    throw new ArgumentNullException(nameof(operationFinishPayLoad));
                }

                // Only the first IGfxBlankComponent is considered, and any others in the list are
                // ignored.
                var gfxCmp = operationFinishPayLoad.InstalledComponents.FirstOrDefault(c => c is IGfxBlankComponent) as IGfxBlankComponent;
                if (gfxCmp != null)
                {
                    // Results of other types, or a missing result, fall through to the general
                    // description.
                    var driverResult = gfxCmp.ComponentResult as DriverResult;
                    if (driverResult != null)
                    {
                        // A null WinApiReturnCode means there is no Windows code to explain, so
                        // the generic message is used.
                        if (driverResult.WinApiReturnCode != null)
                        {
                            return _winErrorCodeDetailsCreator.Create(operationFinishPayLoad.DeviceOperationType, driverResult.WinApiReturnCode.Value);
                        }
                    }
                }

                return _generalCreator.Create(operationFinishPayLoad.DeviceOperationType);
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while getting description on failed operation");
            }

            return Lang.ExceptionView_FatalFailureDescription;
        }
    }
}
