using System.Windows.Controls;

namespace Installer.Views.InstallationStages
{
    /// <summary>
    /// View of the update stage; code-behind only loads the XAML.
    /// </summary>
    public partial class UpdateStage : UserControl
    {
        public UpdateStage()
        {
            InitializeComponent();
        }
    }
}
