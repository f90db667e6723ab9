/*
 * Wraps an action that takes no argument and is switched on and off by IsEnabled; CanExecute and
 * Execute both ignore the command parameter.
 */
using System;
using System.Windows.Input;

namespace IXVEVO.DisplayCenter.UI.Helpers
{
    /// <summary>
    /// A button's command that runs an action while it is enabled.
    /// </summary>
    public class ButtonCommandBinding : ICommand
    {
        private readonly Action action;
        private bool isEnabled = true;

        public ButtonCommandBinding(Action action)
        {
            this.action = action;
        }

        public event EventHandler CanExecuteChanged;

        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                // CanExecuteChanged is raised on every set, even to the same value, so bound
                // buttons query CanExecute again and grey out or re-enable.
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool CanExecute(object parameter) => isEnabled;

        public void Execute(object parameter) => action?.Invoke();
    }
}
