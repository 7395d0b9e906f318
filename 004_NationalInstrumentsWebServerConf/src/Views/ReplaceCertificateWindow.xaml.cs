/*
 * Binds the dialog to the replacement view model and copies the view model's DialogResult onto the
 * window once it holds a value. Setting DialogResult on a window opened with ShowDialog ends its
 * modal loop.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Tls;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
    /// <summary>
    /// Asks what becomes of a certificate that is removed or replaced; it closes when the view
    /// model sets its DialogResult.
    /// </summary>
    public partial class ReplaceCertificateWindow : Window
    {
        public ReplaceCertificateWindow(ReplaceCertificateViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var result = ((ReplaceCertificateViewModel)DataContext).DialogResult;
            // A null DialogResult is ignored, so the view model can reset it without closing the
            // window.
            if (e.PropertyName == nameof(ReplaceCertificateViewModel.DialogResult) && result.HasValue)
            {
                DialogResult = result;
            }
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var box = (PasswordBox)sender;
            // Password boxes have no binding. Each box's Tag names the DataContext property that
            // receives the typed password, which is set by reflection on every change.
            box.DataContext.GetType().GetProperty((string)box.Tag).SetValue(box.DataContext, box.Password);
        }
    }
}
