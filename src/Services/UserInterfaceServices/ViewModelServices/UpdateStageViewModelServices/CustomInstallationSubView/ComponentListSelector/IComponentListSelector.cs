/*
 * Declares SwitchState and SwitchStateFromTextBlock, two void calls that both act on a
 * ComponentListInfo.
 */
using Installer.Models.ServiceModels;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector
{
    public interface IComponentListSelector
    {
        void SwitchState(ComponentListInfo componentListInfo);

        void SwitchStateFromTextBlock(ComponentListInfo componentListInfo);
    }
}
