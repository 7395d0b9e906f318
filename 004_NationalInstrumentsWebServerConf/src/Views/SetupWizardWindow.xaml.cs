using System.ComponentModel;
using System.Windows;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Setup;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
    /// <summary>
    /// The setup wizard over <see cref="ISetupWizardViewModel"/>; each page is shown through the
    /// application's page templates. It closes when the view model sets its DialogResult, or by Close.
    /// </summary>
    public partial class SetupWizardWindow : Window
    {
        public SetupWizardWindow(ISetupWizardViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            viewModel.PropertyChanged += OnViewModelPropertyChanged;
            // However the window closes, the wizard is told unless it finished.
            Closed += (s, e) =>
            {
                if (viewModel.Result == SetupResult.Unknown)
                {
                    viewModel.CloseWizardCommand.Execute(null);
                }
            };
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var result = ((ISetupWizardViewModel)DataContext).DialogResult;
            if (e.PropertyName == nameof(ISetupWizardViewModel.DialogResult) && result.HasValue)
            {
                DialogResult = result;
            }
        }
    }
}
