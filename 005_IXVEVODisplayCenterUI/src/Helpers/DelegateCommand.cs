/*
 * A command that can always run and forwards its parameter to the action; a null action makes
 * Execute do nothing.
 */
using System;
using System.Windows.Input;

namespace IXVEVO.DisplayCenter.UI.Helpers
{
    /// <summary>
    /// A command that hands its parameter to an action.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> action;

        public DelegateCommand(Action<object> action)
        {
            this.action = action;
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers join WPF's CommandManager.RequerySuggested, so the framework's own
            // input-driven triggers decide when CanExecute is queried again.
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => action?.Invoke(parameter);
    }
}
