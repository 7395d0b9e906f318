using System;
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.ViewModels;

namespace AsyncCommand
{
    /// <summary>
    /// One run of an <see cref="IAsyncCommand"/>. Raises PropertyChanged when its task ends.
    /// </summary>
    public sealed class Execution : ViewModel
    {
        public Execution(Task task)
        {
            Task = task;
            WatchAsync();
        }

        public Task Task { get; }

        public bool IsFaulted => Task.IsFaulted;

        public AggregateException Exception => Task.Exception;

        private async void WatchAsync()
        {
            try
            {
                await Task;
            }
            catch
            {
                // The fault is shown through IsFaulted and Exception.
            }

            OnPropertyChanged(nameof(IsFaulted));
            OnPropertyChanged(nameof(Exception));
        }
    }
}
