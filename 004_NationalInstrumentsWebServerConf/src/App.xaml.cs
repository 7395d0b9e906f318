using System.Windows;
using System.Windows.Controls;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Setup;

namespace NationalInstruments.Web.ServerConfiguration
{
    /// <summary>
    /// The WPF application: created by <see cref="Program"/>, it holds the resources the views
    /// share and shuts down only when told to.
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A password box's text goes to the page's property that its Tag names.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var box = (PasswordBox)sender;
            box.DataContext.GetType().GetProperty((string)box.Tag).SetValue(box.DataContext, box.Password);
        }

        private void ServerHost_LostFocus(object sender, RoutedEventArgs e)
        {
            ((ServerNamePageViewModel)((FrameworkElement)sender).DataContext).EndEditCurrentServerHost();
        }
    }
}
