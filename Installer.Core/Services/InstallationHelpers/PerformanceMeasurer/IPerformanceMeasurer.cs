using System.Collections.Generic;
using Installer.Core.Services.InstallationHelpers.PerformanceMeasurer.Measurers;

namespace Installer.Core.Services.InstallationHelpers.PerformanceMeasurer
{
    /// <summary>
    /// Collects the durations of long operations and writes them to the log.
    /// </summary>
    public interface IPerformanceMeasurer
    {
        ICollection<OperationTime> OperationsTimes { get; }

        void LogTimes();
    }
}
