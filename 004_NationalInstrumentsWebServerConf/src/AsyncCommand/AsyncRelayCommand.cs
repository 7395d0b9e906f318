/*
 * Wraps a task-returning delegate as a WPF command and records each run as an Execution that a
 * view can bind to. Execute and ExecuteAsync both start the delegate and replace Execution, which
 * raises PropertyChanged. ResetExecution sets it back to null. CanExecute defers to an optional
 * predicate.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using NationalInstruments.Web.ServerConfiguration.ViewModels;

namespace AsyncCommand
{
    /// <summary>
    /// An <see cref="IAsyncCommand"/> over a delegate that takes no parameter.
    /// </summary>
    public class AsyncRelayCommand : ViewModel, IAsyncCommand
    {
        private readonly Func<object, Task> _execute;
        private readonly Func<object, bool> _canExecute;
        private Execution _execution;

        /// <summary>
        /// The parameterless delegates are adapted to the object form by ignoring the parameter; a
        /// null canExecute stays null, so CanExecute returns true.
        /// </summary>
        public AsyncRelayCommand(Func<Task> execute, Func<bool> canExecute = null)
            : this(p => execute(), canExecute == null ? (Func<object, bool>)null : p => canExecute())
        {
        }

        protected AsyncRelayCommand(Func<object, Task> execute, Func<object, bool> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        /// <summary>
        /// Follows the WPF command manager's requery, as the view models' other commands do.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public Execution Execution
        {
            get { return _execution; }
            private set
            {
                _execution = value;
                OnPropertyChanged();
            }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute?.Invoke(parameter) ?? true;
        }

        /// <summary>
        /// Starts the work; <see cref="Execution"/> holds it when this returns.
        /// </summary>
        public void Execute(object parameter)
        {
            // The returned task is not awaited here; its outcome is read through Execution.
            ExecuteAsync(parameter);
        }

        public Task ExecuteAsync(object parameter)
        {
            Task task;
            try
            {
                task = _execute(parameter);
            }
            catch (Exception e)
            {
                // A delegate that throws before returning a task becomes a faulted task, so
                // callers and Execution see the error the same way as an asynchronous failure.
                task = Task.FromException(e);
            }

            Execution = new Execution(task);
            return task;
        }

        public void ResetExecution()
        {
            Execution = null;
        }
    }
}
