using System.Threading.Tasks;
using System.Windows.Input;

namespace AsyncCommand
{
    /// <summary>
    /// A command whose work is a task. The last run is kept in <see cref="Execution"/>, so a view
    /// can show its progress and its error.
    /// </summary>
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync(object parameter);

        /// <summary>
        /// Gets the last run of the command, or null when it has not run since the last reset.
        /// </summary>
        Execution Execution { get; }

        /// <summary>
        /// Forgets the last run.
        /// </summary>
        void ResetExecution();
    }
}
