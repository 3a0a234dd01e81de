using System;
using System.Windows.Input;

namespace Installer.MVVM.Common
{
    /// <summary>
    /// Runs an action on the command parameter (the view's CommandParameter); a parameter of
    /// another type is passed as default(T).
    /// </summary>
    public class RelayCommand<T> : IRelayCommand<T>
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null)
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

        public void Execute(object parameter) => _execute(Cast(parameter));

        private static T Cast(object parameter) => parameter is T value ? value : default;
    }
}
