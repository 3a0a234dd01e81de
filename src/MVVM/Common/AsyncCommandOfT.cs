using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Installer.Core.Utilities.Logging;

namespace Installer.MVVM.Common
{
    /// <summary>
    /// Runs an asynchronous action on the command parameter; a parameter of another type is passed
    /// as default(T). A failure is logged here.
    /// </summary>
    public class AsyncCommand<T> : IAsyncCommand<T>
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;

        public AsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => _canExecute?.Invoke(Cast(parameter)) ?? true;

        public async void Execute(object parameter)
        {
            try
            {
                await _execute(Cast(parameter));
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while executing a command.");
            }
        }

        private static T Cast(object parameter) => parameter is T value ? value : default;
    }
}
