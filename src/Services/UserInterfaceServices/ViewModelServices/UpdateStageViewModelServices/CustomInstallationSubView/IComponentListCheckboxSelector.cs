/*
 * Declares two void checkbox-switch calls on a ComponentListInfo, matching the pair in
 * IComponentListSelector.
 */
using System;
using Installer.Models.ServiceModels;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView
{
    /// <summary>
    /// With the error flag set to true, any use of this interface is a compile error rather than a
    /// warning.
    /// </summary>
    [Obsolete("This class should not be used anymore!", true)]
    public interface IComponentListCheckboxSelector
    {
        void SwitchCheckBoxStateFromTextBlock(ComponentListInfo componentListInfo);

        void SwitchCheckBoxState(ComponentListInfo componentListInfo);
    }
}
