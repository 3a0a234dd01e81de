/*
 * Declares Collect, which turns an OperationFinishPayLoad into an IList of Component. Component
 * here comes from Installer.Models.InstallationStages, not from IComponent.
 */
using System.Collections.Generic;
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ComponentsCollector
{
    public interface IComponentsCollector
    {
        IList<Component> Collect(OperationFinishPayLoad operationFinishPayLoad);
    }
}
