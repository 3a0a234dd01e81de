using Installer.Core.Models.Results;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces
{
    /// <summary>
    /// A component whose operation outcome is shown on the finish screen.
    /// </summary>
    public interface IResultDisplayable
    {
        /// <summary>
        /// Null while the component was not attempted.
        /// </summary>
        IOperationResult ComponentResult { get; set; }
    }
}
