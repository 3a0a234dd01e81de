using System.Windows;

namespace Installer.Views
{
    /// <summary>
    /// The installer's main window, showing the current stage under the loading bar.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            // Dialogs take Application.Current.MainWindow as their owner, and the start window
            // (the first window, so WPF's main window until now) is closed once this one shows.
            Application.Current.MainWindow = this;
        }
    }
}
