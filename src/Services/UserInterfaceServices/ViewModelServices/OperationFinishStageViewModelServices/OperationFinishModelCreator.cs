/*
 * Builds the model for the operation-finish stage from a payload. Three injected helpers fill the
 * header, the description and the component list in an object initializer. A fourth helper then
 * receives both the payload and the finished model to set its element properties. Any exception,
 * including one for a null payload, is logged, and Create then returns a fallback model that
 * carries only the fatal-failure header.
 */
using System;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ComponentsCollector;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.HeaderCreator;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices
{
    public class OperationFinishModelCreator : IOperationFinishModelCreator
    {
        private readonly IHeaderCreator _headerCreator;
        private readonly IDescriptionCreator _descriptionCreator;
        private readonly IComponentsCollector _componentsCollector;
        private readonly IElementsPropertiesSetter _elementVisibilitySetter;

        public OperationFinishModelCreator(
            IHeaderCreator headerCreator, 
            IDescriptionCreator descriptionCreator, 
            IComponentsCollector componentsCollector, 
            IElementsPropertiesSetter elementVisibilitySetter)
        {
            _headerCreator = headerCreator;
            _descriptionCreator = descriptionCreator;
            _componentsCollector = componentsCollector;
            _elementVisibilitySetter = elementVisibilitySetter;
        }

        public OperationFinishModel Create(OperationFinishPayLoad operationFinishPayLoad)
        {
            try
            {
                // The null check throws inside the try, so a null payload is caught below and ends
                // in the fallback model rather than reaching the caller.
                if (operationFinishPayLoad is null)
                {
                    throw new ArgumentNullException(nameof(operationFinishPayLoad));
                }

                var model = new OperationFinishModel
                {
                    Header = _headerCreator.Create(operationFinishPayLoad),
                    Description = _descriptionCreator.Create(operationFinishPayLoad),
                    Components = _componentsCollector.Collect(operationFinishPayLoad)
                };

                // Runs after the initializer because it needs the model instance, and by then
                // Header, Description and Components are already filled in for it.
                _elementVisibilitySetter.Set(operationFinishPayLoad, model);

                return model;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while creating operation complete model.");
            }

            // Reached only after an exception. Only Header is set, so Description and Components
            // keep their default values.
            return new OperationFinishModel
            {
                Header = Lang.ExceptionView_FatalfailureHeader
            };
        }
    }
}
