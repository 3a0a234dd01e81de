using System.Windows;
using Installer.ViewModels;

namespace Installer.Views
{
    /// <summary>
    /// The first window: the product name and the button that begins the operation.
    /// </summary>
    public partial class StartWindow : Window
    {
        public StartWindow()
        {
            InitializeComponent();

            // Created after the startup preparer parsed the command line, which the view model reads.
            DataContext = new StartWindowViewModel();
        }
    }
}
