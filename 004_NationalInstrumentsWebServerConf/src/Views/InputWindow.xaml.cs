using System.Security;
using System.Windows;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
    /// <summary>
    /// A plain prompt for one text (names, one a line) or one password. Closing it without OK
    /// gives no answer.
    /// </summary>
    public partial class InputWindow : Window
    {
        public InputWindow(string title, string prompt, bool isPassword, string text = null)
        {
            InitializeComponent();
            Title = title;
            PromptText.Text = prompt;
            InputBox.Text = text ?? string.Empty;
            InputBox.Visibility = isPassword ? Visibility.Collapsed : Visibility.Visible;
            InputPasswordBox.Visibility = isPassword ? Visibility.Visible : Visibility.Collapsed;
        }

        public string Text => InputBox.Text;

        public SecureString Password => InputPasswordBox.SecurePassword;

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
