using System.Windows.Input;

namespace Installer.MVVM.Common
{
    /// <summary>
    /// A command that runs an asynchronous action on its parameter.
    /// </summary>
    public interface IAsyncCommand<T> : ICommand
    {
    }
}
