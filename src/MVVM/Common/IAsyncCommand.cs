using System.Windows.Input;

namespace Installer.MVVM.Common
{
    /// <summary>
    /// A command that runs an asynchronous action.
    /// </summary>
    public interface IAsyncCommand : ICommand
    {
    }
}
