using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// Base of the view models: raises <see cref="PropertyChanged"/> for the bindings.
    /// </summary>
    public abstract class ViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
