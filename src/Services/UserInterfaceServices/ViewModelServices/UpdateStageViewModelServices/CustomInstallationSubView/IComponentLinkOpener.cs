/*
 * Declares OpenComponentLink, a void call driven by one ComponentListInfo.
 */
using Installer.Models.ServiceModels;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView
{
    public interface IComponentLinkOpener
    {
        void OpenComponentLink(ComponentListInfo componentListInfo);
    }
}
