using System;

namespace Installer.Core.Services.InstallationHelpers.PerformanceMeasurer.Measurers
{
    /// <summary>
    /// How long one named operation took.
    /// </summary>
    public class OperationTime
    {
        public OperationTime(string name, TimeSpan elapsed)
        {
            Name = name;
            Elapsed = elapsed;
        }

        public string Name { get; }
        public TimeSpan Elapsed { get; }
    }
}
