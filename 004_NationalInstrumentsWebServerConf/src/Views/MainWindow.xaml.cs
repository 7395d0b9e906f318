using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using NationalInstruments.Web.ServerConfiguration.ViewModels;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
    /// <summary>
    /// The main window over <see cref="IMainWindowViewModel"/>. Its code does only what XAML cannot
    /// bind: password boxes, file dialogs, the wizard and reset menu items and the closing questions.
    /// </summary>
    public partial class MainWindow : Window
    {
        private bool _isCloseConfirmed;

        public MainWindow(IMainWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            if (viewModel.AuthenticationSettings is AuthenticationSettingsViewModel authentication)
            {
                authentication.LdapPasswordCleared += (s, e) => LdapPasswordBox.Clear();
            }
        }

        private IMainWindowViewModel ViewModel => (IMainWindowViewModel)DataContext;

        /// <summary>
        /// Closing asks to save a changed configuration (Save, Discard or Cancel), then lets the
        /// view model refuse.
        /// </summary>
        protected override async void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (_isCloseConfirmed)
            {
                return;
            }

            e.Cancel = true;
            if (ViewModel.IsModelChanged)
            {
                var answer = MessageBox.Show(this, "Save the changes to the configuration?", Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                if (answer == MessageBoxResult.Cancel || answer == MessageBoxResult.None
                    || (answer == MessageBoxResult.Yes && !await ViewModel.CommitAsync(true)))
                {
                    return;
                }
            }

            if (ViewModel.RequestShutdown())
            {
                _isCloseConfirmed = true;
                Close();
            }
        }

        private void Wizard_Click(object sender, RoutedEventArgs e)
        {
            new SetupWizardWindow(ViewModel.CreateSetupWizard(false)) { Owner = this }.ShowDialog();
        }

        private async void ResetToDefaults_Click(object sender, RoutedEventArgs e)
        {
            var answer = MessageBox.Show(this, "Reset the settings to their defaults. Reset the privileges too?", Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            if (answer == MessageBoxResult.Yes || answer == MessageBoxResult.No)
            {
                await ViewModel.ResetToDefaultSettingsAsync(answer == MessageBoxResult.Yes);
            }
        }

        /// <summary>
        /// A password box's text goes to the property that its Tag names.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var box = (PasswordBox)sender;
            box.DataContext.GetType().GetProperty((string)box.Tag).SetValue(box.DataContext, box.Password);
        }

        /// <summary>
        /// The chosen file goes to the path property that the button's Tag names.
        /// </summary>
        private void BrowseOpen_Click(object sender, RoutedEventArgs e)
        {
            var button = (Button)sender;
            var dialog = new OpenFileDialog();
            if (dialog.ShowDialog(this) == true)
            {
                button.DataContext.GetType().GetProperty((string)button.Tag).SetValue(button.DataContext, dialog.FileName);
            }
        }
    }
}
