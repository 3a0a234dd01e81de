using System.Collections.Generic;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceModels
{
    /// <summary>
    /// A present Plug and Play device.
    /// </summary>
    public interface IDevice
    {
        string DisplayName { get; }

        /// <summary>
        /// Device instance ID, e.g. PCI\VEN_1234&amp;DEV_0001&amp;...\3&amp;11583659&amp;0&amp;10.
        /// </summary>
        string InstanceId { get; }

        /// <summary>
        /// Hardware IDs followed by compatible IDs, most specific first, upper case.
        /// </summary>
        IReadOnlyList<string> HardwareIds { get; }

        /// <summary>
        /// Setup class name, e.g. Display, MEDIA, System.
        /// </summary>
        string ClassName { get; }

        /// <summary>
        /// Device Manager problem code; 0 when the device works.
        /// </summary>
        uint ProblemCode { get; }
    }
}
