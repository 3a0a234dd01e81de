using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;

namespace Installer.Services.BehaviourExecutor
{
    /// <summary>
    /// Runs the driver operation (install, repair, clean install or uninstall) on the device bundles.
    /// One instance serves one operation; the progress stage owns and disposes it.
    /// </summary>
    public interface IBehaviourExecutor : IDisposable
    {
        /// <summary>
        /// Returns a <see cref="DriverResult"/>; ends in <see cref="OperationCanceledException"/> after <see cref="CancelExecution"/>.
        /// </summary>
        Task<IOperationResult> ExecuteBehaviourAsync(ICollection<DeviceDataBundle> devices, DeviceOperationType deviceOperationType);

        /// <summary>
        /// Stops the operation before its next driver step.
        /// </summary>
        void CancelExecution();
    }
}
