using System.Windows.Controls;

namespace Installer.Views.InstallationStages
{
    /// <summary>
    /// Logika interakcji dla klasy TermsAndConditionsStage.xaml
    /// </summary>
    public partial class TermsAndConditionsStage : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; the terms step has no logic here.
        /// </summary>
        public TermsAndConditionsStage()
        {
            InitializeComponent();
        }
    }
}
