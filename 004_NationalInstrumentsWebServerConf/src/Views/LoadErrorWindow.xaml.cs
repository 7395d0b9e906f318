using System.ComponentModel;
using System.Windows;
using NationalInstruments.Web.ServerConfiguration.ViewModels;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
    /// <summary>
    /// Reports a configuration that could not be loaded and offers to repair it; it closes when
    /// the view model sets its DialogResult.
    /// </summary>
    public partial class LoadErrorWindow : Window
    {
        public LoadErrorWindow(IApplicationLoadErrorViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var result = ((IApplicationLoadErrorViewModel)DataContext).DialogResult;
            if (e.PropertyName == nameof(IApplicationLoadErrorViewModel.DialogResult) && result.HasValue)
            {
                DialogResult = result;
            }
        }
    }
}
