using System.Collections.Generic;
using Installer.Core.Services.InstallationHelpers.PerformanceMeasurer.Measurers;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.InstallationHelpers.PerformanceMeasurer
{
    /// <summary>
    /// Keeps the operation times of this run; meant to be a single instance.
    /// </summary>
    public class PerformanceMeasurer : IPerformanceMeasurer
    {
        public ICollection<OperationTime> OperationsTimes { get; } = new List<OperationTime>();

        public void LogTimes()
        {
            foreach (OperationTime operationTime in OperationsTimes)
            {
                Logger.Message($"{operationTime.Name}: {operationTime.Elapsed:hh\\:mm\\:ss\\.fff}");
            }
        }
    }
}
