using System.Collections.Generic;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceModels
{
    /// <summary>
    /// A present Plug and Play device as read from SetupAPI.
    /// </summary>
    public class Device : IDevice
    {
        /// <summary>
        /// DevicesCollector passes hardware IDs then compatible IDs, upper-cased. Matching in
        /// DeviceBundleCollector relies on that order.
        /// </summary>
        public Device(string displayName, string instanceId, IReadOnlyList<string> hardwareIds, string className, uint problemCode)
        {
            DisplayName = displayName;
            InstanceId = instanceId;
            HardwareIds = hardwareIds;
            ClassName = className;
            ProblemCode = problemCode;
        }

        public string DisplayName { get; }
        public string InstanceId { get; }
        public IReadOnlyList<string> HardwareIds { get; }
        public string ClassName { get; }
        public uint ProblemCode { get; }
    }
}
