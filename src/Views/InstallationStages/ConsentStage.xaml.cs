using System.Windows.Controls;

namespace Installer.Views.InstallationStages
{
    /// <summary>
    /// Logika interakcji dla klasy ConsentStage.xaml
    /// </summary>
    public partial class ConsentStage : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; the consent step has no logic here.
        /// </summary>
        public ConsentStage()
        {
            InitializeComponent();
        }
    }
}
