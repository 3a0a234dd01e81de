using System;
using System.Threading.Tasks;
using Installer.Core.Utilities.Logging;

namespace Installer.MVVM.Common
{
    /// <summary>
    /// Runs an asynchronous action from the view. ICommand.Execute cannot return the task, so a
    /// failure is logged here instead of reaching the dispatcher.
    /// </summary>
    public class AsyncCommand : RelayCommand, IAsyncCommand
    {
        public AsyncCommand(Func<Task> execute, Func<bool> canExecute = null)
            : base(() => Run(execute), canExecute)
        {
        }

        internal static async void Run(Func<Task> execute)
        {
            try
            {
                await execute();
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while executing a command.");
            }
        }
    }
}
