using System.ComponentModel;
using Installer.Models.Enums;
using Installer.ViewModels.InstallerStages.Interfaces;

namespace Installer.ViewModels
{
    /// <summary>
    /// Base of every stage shown in the main window: change notifications and the loading-bar step
    /// the stage stands for.
    /// </summary>
    public abstract class BaseViewModel : INotifyPropertyChanged, IInstallationStage
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public abstract LoadingBarStepType AssignedBarStepType { get; }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
