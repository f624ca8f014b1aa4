/*
 * ICommand that forwards Execute to a delegate and CanExecute to an optional predicate, treating a
 * missing predicate as always executable.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace ValteMex.Diagnostics.ViewModel
{
    internal class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        /// <summary>
        /// Wraps a parameterless action in one that ignores the command parameter.
        /// </summary>
        public RelayCommand(Action execute)
            : this(anything => execute(), null)
        {
        }

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            // Forwarding to CommandManager.RequerySuggested lets WPF re-ask CanExecute whenever it
            // suggests a requery.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
