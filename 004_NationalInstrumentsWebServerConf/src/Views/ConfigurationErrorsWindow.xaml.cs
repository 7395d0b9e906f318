using System.Windows;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
    /// <summary>
    /// Lists configuration errors (an <c>IConfigurationErrorsViewModel</c>) with their files,
    /// lines and resolutions.
    /// </summary>
    public partial class ConfigurationErrorsWindow : Window
    {
        public ConfigurationErrorsWindow(object viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
