/*
 * Each selector names its component through ComponentName and offers SelectComponents and
 * DeSelectComponents, both void calls on a ComponentListInfo.
 */
using Installer.Models.ServiceModels;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector.SpecialSelectors
{
    public interface ISelector
    {
        string ComponentName { get; }

        void SelectComponents(ComponentListInfo componentListInfo);

        void DeSelectComponents(ComponentListInfo componentListInfo);
    }
}
