using System.Windows.Controls;

namespace Installer.Views.InstallationStages
{
    /// <summary>
    /// View of the start-over stage; code-behind only loads the XAML.
    /// </summary>
    public partial class StartOverStage : UserControl
    {
        public StartOverStage()
        {
            InitializeComponent();
        }
    }
}
