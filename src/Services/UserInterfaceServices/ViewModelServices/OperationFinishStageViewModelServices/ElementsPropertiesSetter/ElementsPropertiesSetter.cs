/*
 * Fills the finish screen's model from the payload by running each injected setter in turn. Both
 * arguments are null-checked before any setter runs. One exception, whether from a null argument
 * or from a setter, is logged and ends the loop. Setters after the failing one are then skipped,
 * and the model keeps whatever earlier setters already wrote.
 */
using System;
using System.Collections.Generic;
using Core = Installer.Core;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter
{
    public class ElementsPropertiesSetter : IElementsPropertiesSetter
    {
        /// <summary>
        /// Run in the order this sequence enumerates them. The shown setters each write their own
        /// model properties, so none overwrites another's value.
        /// </summary>
        private readonly IEnumerable<ISetter> _setters;

        public ElementsPropertiesSetter(IEnumerable<ISetter> setters)
        {
            _setters = setters;
        }

        public void Set(OperationFinishPayLoad operationFinishPayLoad, OperationFinishModel operationFinishModel)
        {
            try
            {
                if (operationFinishPayLoad == null)
                {
                    throw new ArgumentNullException(nameof(operationFinishPayLoad));
                }

                if (operationFinishModel == null)
                {
                    throw new ArgumentNullException(nameof(operationFinishModel));
                }

                foreach (var setter in _setters)
                {
                    setter.Set(operationFinishPayLoad, operationFinishModel);
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while setting elements visibility.");
            }
        }
    }
}
