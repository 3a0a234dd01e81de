using System.Windows.Controls;

namespace Installer.Views.InstallationStages
{
    /// <summary>
    /// View of the preparing-drivers stage; code-behind only loads the XAML.
    /// </summary>
    public partial class PreparingDriversStage : UserControl
    {
        public PreparingDriversStage()
        {
            InitializeComponent();
        }
    }
}
