/*
 * StartCheckingWithUIAsync checks device bundles and returns a plain Task. UiStatusBarMessage and
 * ViewModelOnFailure expose a string and a BaseViewModel alongside that check.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.ViewModels;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors
{
    public interface IPreInstallUiModeChecker
    {
        string UiStatusBarMessage { get; }

        BaseViewModel ViewModelOnFailure { get; }


        Task StartCheckingWithUIAsync(ICollection<DeviceDataBundle> devicesToCheck);
    }
}
