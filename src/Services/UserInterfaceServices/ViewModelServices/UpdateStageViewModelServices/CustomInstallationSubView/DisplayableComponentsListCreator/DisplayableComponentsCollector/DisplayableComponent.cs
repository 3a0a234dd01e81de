using Installer.Models.StageHelpers;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.DisplayableComponentsListCreator.DisplayableComponentsCollector
{
    /// <summary>
    /// One row of the extras list. Selection and blocking write through to the wrapped component,
    /// because the installer later reads the component, not the row.
    /// </summary>
    public class DisplayableComponent : IDisplayableComponent
    {
        private readonly IUiDisplayable _uiDisplayable;

        public DisplayableComponent(IComponent component)
        {
            ComponentDetails = component;
            _uiDisplayable = component as IUiDisplayable;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public IComponent ComponentDetails { get; }

        public bool IsSelected
        {
            get => ComponentDetails.IsSelected;
            set
            {
                ComponentDetails.IsSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// A component without list details (the driver entry) is always blocked.
        /// </summary>
        public bool IsCheckboxBlocked
        {
            get => _uiDisplayable?.IsCheckboxBlocked ?? true;
            set
            {
                if (_uiDisplayable != null)
                {
                    _uiDisplayable.IsCheckboxBlocked = value;
                }

                OnPropertyChanged(nameof(IsCheckboxBlocked));
            }
        }

        public string Link => _uiDisplayable?.Link;

        public string Name => ComponentDetails.Name;

        public string GroupName => _uiDisplayable?.GroupName ?? ComponentDetails.Name;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
