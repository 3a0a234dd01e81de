using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Installer.Core.Utilities.Logging;

namespace Installer.MVVM.Common
{
    /// <summary>
    /// Runs an asynchronous action from the view. ICommand.Execute cannot return the task, so a
    /// failure is logged here instead of reaching the dispatcher.
    /// </summary>
    public class AsyncCommand : IAsyncCommand
    {
        private readonly Func<Task> _execute;
        private readonly Func<bool> _canExecute;

        public AsyncCommand(Func<Task> execute, Func<bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => _canExecute?.Invoke() ?? true;

        public async void Execute(object parameter)
        {
            try
            {
                await _execute();
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while executing a command.");
            }
        }
    }
}
