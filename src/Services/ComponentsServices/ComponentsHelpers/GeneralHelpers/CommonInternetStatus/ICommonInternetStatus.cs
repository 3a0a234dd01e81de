/*
 * Exposes a single read-only bool property, IsConnected, with no setter for callers.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CommonInternetStatus
{
    public interface ICommonInternetStatus
    {
        bool IsConnected { get; }
    }
}
