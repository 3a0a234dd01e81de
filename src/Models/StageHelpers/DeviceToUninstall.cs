using System.ComponentModel;
using Installer.Core.Models;

namespace Installer.Models.StageHelpers
{
    /// <summary>
    /// A device the user can tick on the uninstall stage. It starts selected: with a single device
    /// there is no choice, and the uninstall command needs a selected device.
    /// </summary>
    public class DeviceToUninstall : INotifyPropertyChanged
    {
        private bool _isSelected;

        public DeviceToUninstall(DeviceDataBundle deviceData)
        {
            DeviceData = deviceData;
            _isSelected = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public DeviceDataBundle DeviceData { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }
    }
}
