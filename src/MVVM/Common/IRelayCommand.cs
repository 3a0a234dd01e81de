using System.Windows.Input;

namespace Installer.MVVM.Common
{
    /// <summary>
    /// A command that runs a synchronous action.
    /// </summary>
    public interface IRelayCommand : ICommand
    {
    }
}
