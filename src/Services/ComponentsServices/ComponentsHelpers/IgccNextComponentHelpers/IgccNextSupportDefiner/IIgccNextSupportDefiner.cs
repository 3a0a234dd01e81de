/*
 * Declares IsSupported, a bool decision made from one DeviceDataBundle rather than from an
 * installer path.
 */
using Installer.Core.Models;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextSupportDefiner
{
    public interface IIgccNextSupportDefiner
    {
        bool IsSupported(DeviceDataBundle deviceDataBundle);
    }
}
