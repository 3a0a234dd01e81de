using System.Windows.Controls;

namespace Installer.Views.InstallationStages
{
    /// <summary>
    /// Logika interakcji dla klasy OperationFinishStage.xaml
    /// </summary>
    public partial class OperationFinishStage : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; the finish step has no logic here.
        /// </summary>
        public OperationFinishStage()
        {
            InitializeComponent();
        }
    }
}
