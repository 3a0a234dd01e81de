using System.Collections.Generic;
using Installer.Core.Models.Enums;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Models.InstallationStages
{
    /// <summary>
    /// Outcome of the progress stage handed to the finish stage.
    /// </summary>
    public class OperationFinishPayLoad
    {
        public DeviceOperationType DeviceOperationType { get; set; }
        public bool RebootRequired { get; set; }

        /// <summary>
        /// Components that took part, including the blank graphics driver component with the driver result.
        /// </summary>
        public ICollection<IComponent> InstalledComponents { get; set; }
    }
}
