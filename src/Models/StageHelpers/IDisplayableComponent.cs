using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Models.StageHelpers
{
    /// <summary>
    /// An entry of the update stage's custom component list. It raises PropertyChanged so the
    /// checkboxes follow selection changes made by the selectors. (System.ComponentModel is not
    /// imported: it has an IComponent too.)
    /// </summary>
    public interface IDisplayableComponent : System.ComponentModel.INotifyPropertyChanged
    {
        IComponent ComponentDetails { get; }
        bool IsSelected { get; set; }
        bool IsCheckboxBlocked { get; set; }
        string Link { get; }
        string Name { get; }
        string GroupName { get; }
    }
}
