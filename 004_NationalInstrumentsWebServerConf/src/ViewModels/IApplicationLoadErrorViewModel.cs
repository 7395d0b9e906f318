using System.ComponentModel;
using System.Windows.Input;
using AsyncCommand;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// The dialog shown when the configuration cannot be loaded: the report and the repair.
    /// </summary>
    public interface IApplicationLoadErrorViewModel : INotifyPropertyChanged
    {
        string BusyText { get; }

        bool? DialogResult { get; }

        string ReportText { get; }

        IAsyncCommand RepairConfigurationAsyncCommand { get; }

        ICommand ViewErrorDetailsCommand { get; }
    }
}
