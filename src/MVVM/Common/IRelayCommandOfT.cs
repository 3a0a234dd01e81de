using System.Windows.Input;

namespace Installer.MVVM.Common
{
    /// <summary>
    /// A command that runs a synchronous action on its parameter.
    /// </summary>
    public interface IRelayCommand<T> : ICommand
    {
    }
}
