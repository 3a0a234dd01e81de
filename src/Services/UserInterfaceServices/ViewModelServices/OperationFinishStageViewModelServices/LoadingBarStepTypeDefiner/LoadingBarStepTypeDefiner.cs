/*
 * Maps the driver-success check to the loading bar's finish step. It gives Done when the blank
 * graphics driver operation succeeded and None otherwise, including for a null payload, which the
 * shown definer treats as failure.
 */
using Installer.Models.Enums;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.LoadingBarStepTypeDefiner
{
    public class LoadingBarStepTypeDefiner : ILoadingBarStepTypeDefiner
    {
        private readonly IDriverOperationSucceedDefiner _driverOperationSucceedDefiner;

        public LoadingBarStepTypeDefiner(IDriverOperationSucceedDefiner driverOperationSucceedDefiner)
        {
            _driverOperationSucceedDefiner = driverOperationSucceedDefiner;
        }

        public LoadingBarStepType Define(OperationFinishPayLoad operationFinishPayLoad)
        {
            // Failure maps to None rather than to a distinct error value.
            return _driverOperationSucceedDefiner.IsOperationSucceed(operationFinishPayLoad)
                ? LoadingBarStepType.Done
                : LoadingBarStepType.None;
        }
    }
}
