using System.Windows.Controls;

namespace Installer.Views.InstallationStages
{
    /// <summary>
    /// View of the uninstall stage; code-behind only loads the XAML.
    /// </summary>
    public partial class UninstallStage : UserControl
    {
        public UninstallStage()
        {
            InitializeComponent();
        }
    }
}
