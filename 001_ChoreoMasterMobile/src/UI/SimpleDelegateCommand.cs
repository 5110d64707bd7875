/*
 * Wraps one delegate as an ICommand: Execute hands its parameter to the delegate given at
 * construction, and CanExecute reports a private flag that starts true.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace ChoreoMasterMobile.UI
{
    public class SimpleDelegateCommand : ICommand
    {
        private Action<object> executeDelegate;
        private bool _canExecute = true;
        private bool canExecute { get { return _canExecute; } set { _canExecute = value; CanExecuteChanged(this, new EventArgs()); } }

        public SimpleDelegateCommand(Action<object> executeDelegate)
        {
            this.executeDelegate = executeDelegate;
        }

        public void Execute(object parameter)
        {
            // The parameter is passed on unchanged, so the delegate must handle any value,
            // including null.
            executeDelegate(parameter);
        }

        /// <summary>
        /// The parameter is ignored; the result is the stored flag, which starts true.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return canExecute;
        }

        public event EventHandler CanExecuteChanged;
    }
}
