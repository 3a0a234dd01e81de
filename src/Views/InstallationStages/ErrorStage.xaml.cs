using System.Windows.Controls;

namespace Installer.Views.InstallationStages
{
    /// <summary>
    /// View of the error stage; code-behind only loads the XAML.
    /// </summary>
    public partial class ErrorStage : UserControl
    {
        public ErrorStage()
        {
            InitializeComponent();
        }
    }
}
