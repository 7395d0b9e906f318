/*
 * A setup wizard page contract: navigation and display flags, a name and a validation error, and
 * hooks for activation, finishing and next-step validation; PropertyChanged lets bindings follow
 * changes.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    /// <summary>
    /// A page of the setup wizard.
    /// </summary>
    public interface IPageViewModel : INotifyPropertyChanged
    {
        bool CanMoveNext { get; }

        bool CanNavigatePast { get; }

        bool IsEnabled { get; set; }

        bool IsVisible { get; set; }

        string Name { get; }

        string ValidationError { get; }

        void Activating();

        Task FinishingAsync();

        void ValidateNext();
    }
}
