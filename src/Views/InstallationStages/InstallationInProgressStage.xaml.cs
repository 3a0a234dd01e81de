using System.Windows.Controls;

namespace Installer.Views.InstallationStages
{
    /// <summary>
    /// Logika interakcji dla klasy InstallationInProgressStage.xaml
    /// </summary>
    public partial class InstallationInProgressStage : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; the progress step keeps no state of its own.
        /// </summary>
        public InstallationInProgressStage()
        {
            InitializeComponent();
        }
    }
}
