/*
 * Builds the finish screen's description text. It asks the driver-success check whether the blank
 * graphics driver operation succeeded, then hands the payload to the success creator or the
 * failure creator. Any exception from the check or from either creator is logged. In that case the
 * method returns the fatal-failure description from the language resources instead of a created
 * one.
 */
using System;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator.Creators.FailedOperationDescriptionCreator;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator.Creators.SucceedOperationDescriptionCreator;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;
using Installer.Core.Utilities.Logging;
using Lang = Installer.Core.Resources.Languages.Lang;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator
{
    public class DescriptionCreator : IDescriptionCreator
    {
        /// <summary>
        /// Produces the description when the driver check reports failure, and also when the
        /// payload is null.
        /// </summary>
        private readonly IFailedOperationDescriptionCreator _failedOperationDescriptionCreator;
        private readonly ISucceedOperationDescriptionCreator _succeedOperationDescriptionCreator;
        private readonly IDriverOperationSucceedDefiner _driverOperationSucceedDefiner;

        public DescriptionCreator(IFailedOperationDescriptionCreator failedOperationDescriptionCreator, ISucceedOperationDescriptionCreator succeedOperationDescriptionCreator,
            IDriverOperationSucceedDefiner driverOperationSucceedDefiner)
        {
            _failedOperationDescriptionCreator = failedOperationDescriptionCreator;
            _succeedOperationDescriptionCreator = succeedOperationDescriptionCreator;
            _driverOperationSucceedDefiner = driverOperationSucceedDefiner;
        }

        /// <summary>
        /// A null payload is passed straight to the definer. The shown
        /// DriverOperationSucceedDefiner reports false for null, so the failed-operation creator
        /// receives the null payload.
        /// </summary>
        public string Create(OperationFinishPayLoad operationFinishPayLoad)
        {
            try
            {
                return _driverOperationSucceedDefiner.IsOperationSucceed(operationFinishPayLoad)
                    ? _succeedOperationDescriptionCreator.Create(operationFinishPayLoad)
                    : _failedOperationDescriptionCreator.Create(operationFinishPayLoad);
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong ");
            }
            // Reached only after a caught exception, because both branches inside the try return.
            return Lang.ExceptionView_FatalFailureDescription;
        }
    }
}
