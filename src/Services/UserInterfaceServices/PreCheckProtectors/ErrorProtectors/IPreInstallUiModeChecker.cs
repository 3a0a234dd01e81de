using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.ViewModels;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors
{
    public interface IPreInstallUiModeChecker
    {
        /// <summary>
        /// Message shown in the status bar while the check runs.
        /// </summary>
        string UiStatusBarMessage { get; }

        /// <summary>
        /// View model shown when the check fails.
        /// </summary>
        BaseViewModel ViewModelOnFailure { get; }

        /// <summary>
        /// True when a device validator found a corrupted device; read after the check to build the start-over stage.
        /// </summary>
        bool IsAnyDeviceCorrupted { get; }


        Task StartCheckingWithUIAsync(ICollection<DeviceDataBundle> devicesToCheck);
    }
}
