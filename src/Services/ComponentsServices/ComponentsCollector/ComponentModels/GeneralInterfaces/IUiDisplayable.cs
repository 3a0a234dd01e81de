namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces
{
    /// <summary>
    /// What the custom-installation list shows for a component.
    /// </summary>
    public interface IUiDisplayable : IComponent
    {
        /// <summary>
        /// The group's main component is the one whose Name equals its GroupName.
        /// </summary>
        string GroupName { get; }

        /// <summary>
        /// Page opened when the name is clicked; empty toggles the selection instead.
        /// </summary>
        string Link { get; }

        bool IsCheckboxBlocked { get; set; }

        bool CanDisplayOnUi();
    }
}
