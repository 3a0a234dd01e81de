using System;
using System.Threading.Tasks;

namespace Installer.MVVM.Common
{
    /// <summary>
    /// Runs an asynchronous action on the command parameter; a parameter of another type is passed
    /// as default(T). A failure is logged, as by <see cref="AsyncCommand"/>.
    /// </summary>
    public class AsyncCommand<T> : RelayCommand<T>, IAsyncCommand<T>
    {
        public AsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null)
            : base(parameter => AsyncCommand.Run(() => execute(parameter)), canExecute)
        {
        }
    }
}
