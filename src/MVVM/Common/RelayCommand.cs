using System;
using System.Windows.Input;

namespace Installer.MVVM.Common
{
    /// <summary>
    /// Runs an action; the optional predicate gates it. WPF re-queries CanExecute on its own
    /// (CommandManager), so nothing has to raise CanExecuteChanged.
    /// </summary>
    public class RelayCommand : IRelayCommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public RelayCommand(Action execute, Func<bool> canExecute = null)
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

        public void Execute(object parameter) => _execute();
    }
}
