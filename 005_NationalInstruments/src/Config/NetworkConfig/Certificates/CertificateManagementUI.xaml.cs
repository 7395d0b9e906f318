/*
 * A user control for managing a network item's certificates, backed by two models kept in its XAML
 * resources: one lists and removes installed certificates, the other collects certificate and key
 * files for upload. InitializeItem hands both models the same item. The upload form toggles
 * between a collapsed and an expanded panel, and a successful upload resets the whole control. The
 * Done event tells the host the user has finished, and a converter maps Boolean bindings to
 * brushes.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using NationalInstruments.Config.NetworkConfig.Certificates;
using NationalInstruments.Config.NetworkConfig.Certificates.Models;
using NationalInstruments.Config.NetworkConfig.Interop;
using NationalInstruments.Config.NetworkConfig.Models;

namespace NationalInstruments.Config.NetworkConfig.Certificates
{
  /// <summary>
  /// Interaction logic for CertificateManagementUI.xaml
  /// </summary>
  public partial class CertificateManagementUI : UserControl
  {
    /// <summary>
    /// The subscription follows InitializeComponent because UploadModel is read from the control's
    /// resources, which loading the XAML fills.
    /// </summary>
    public CertificateManagementUI()
    {
      InitializeComponent();

      UploadModel.UploadSucceeded += this.UploadModel_UploadSucceeded;
    }

    public CertificateManagementModel CertificateModel
    {
      get { return this.Resources["CertificateModel"] as CertificateManagementModel; }
    }

    public CertificateUploadModel UploadModel
    {
      get { return this.Resources["UploadModel"] as CertificateUploadModel; }
    }

    /// <summary>
    /// Both models get the same item, so call this before the user acts on either model.
    /// </summary>
    public void InitializeItem (NetworkItem item)
    {
      this.CertificateModel.Item = item;
      this.UploadModel.Item = item;
    }

    /// <summary>
    /// CollapseUploadSection also resets the upload model, so both models are cleared and the form
    /// returns to its collapsed panel.
    /// </summary>
    public void Reset()
    {
      CertificateModel.Reset();
      CollapseUploadSection();
    }

    public event EventHandler Done;

    protected void OnDone()
    {
      // Copying to a local means a handler removed between the null check and the call is still
      // not invoked through a null reference.
      EventHandler handler = this.Done;
      if (handler != null)
      {
        handler(this, new EventArgs());
      }
    }

    private void DoneButton_Click(object sender, EventArgs e)
    {
      OnDone();
    }

    private void RemoveLinkButton_Click(object sender, RoutedEventArgs e)
    {
      // Relies on the clicked element being a Button whose Tag holds the certificate ID; any
      // other source yields null here.
      var button = e.OriginalSource as Button;
      var certificateId = button.Tag as string;
      CertificateModel.Remove(certificateId);
    }

    /// <summary>
    /// A successful upload triggers a full Reset, so the certificate model is reset and the upload
    /// form closes and clears.
    /// </summary>
    private void UploadModel_UploadSucceeded(object sender, EventArgs e)
    {
      Reset();
    }

    private void UploadCancelButton_Click(object sender, RoutedEventArgs e)
    {
      CollapseUploadSection();
    }

    /// <summary>
    /// The two panels are swapped together so that only one of them is visible at a time.
    /// </summary>
    private void CollapseUploadSection()
    {
      UploadModel.Reset();

      this.UploadSectionExpanded.Visibility = Visibility.Collapsed;
      this.UploadSectionCollapsed.Visibility = Visibility.Visible;
    }

    private void UploadSection_KeyUp(object sender, KeyEventArgs e)
    {
      // Make sure that shift or control wasn't being pressed.
      if (Keyboard.Modifiers != ModifierKeys.None)
      {
        return;
      }

      if (e.Key == Key.Escape)
      {
        CollapseUploadSection();
        // Marking the key handled stops the event from routing further.
        e.Handled = true;
      }
    }

    private void KeyPassword_KeyUp(object sender, KeyEventArgs e)
    {
      // Make sure that shift or control wasn't being pressed.
      if (Keyboard.Modifiers != ModifierKeys.None)
      {
        return;
      }

      if (e.Key == Key.Return)
      {
        UploadModel.BeginUpload();
        e.Handled = true;
      }
    }

    private void UploadButton_Click(object sender, RoutedEventArgs e)
    {
      UploadModel.BeginUpload();
    }

    private void UploadSectionCollapsed_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      this.UploadSectionCollapsed.Visibility = Visibility.Collapsed;
      this.UploadSectionExpanded.Visibility = Visibility.Visible;
    }

    private void UploadCertFileBrowseButton_Click (object sender, RoutedEventArgs e)
    {
      var fileDialog = new OpenFileDialog();
      fileDialog.Filter = StringLibrary.CertMgmtCertFileFilter;
      // ShowDialog returns a nullable bool, so both a cancel (false) and null leave the current
      // file unchanged.
      if (fileDialog.ShowDialog() == true)
      {
        UploadModel.CertificateFile = new FileInfo (fileDialog.FileName);
      }
    }

    private void UploadKeyFileBrowseButton_Click (object sender, RoutedEventArgs e)
    {
      var fileDialog = new OpenFileDialog();
      fileDialog.Filter = StringLibrary.CertMgmtKeyFileFilter;
      if (fileDialog.ShowDialog() == true)
      {
        UploadModel.PrivateKeyFile = new FileInfo (fileDialog.FileName);
      }
    }

    private void HoverHelpControl_MouseEnter (object sender, MouseEventArgs e)
    {
      // The cast throws if the DataContext is not a NetworkSettingsModel, while a sender that is
      // not a FrameworkElement or a Tag that is not a string gives a null id.
      var model = (NetworkSettingsModel)this.DataContext;
      var control = sender as FrameworkElement;
      var hoverHelpId = control?.Tag as string;
      model.UpdateContextHelp (hoverHelpId);
    }

  }

  public class BooleanColorConverter : IValueConverter
  {
    public Brush TrueBrush { get; set; }
    public Brush FalseBrush { get; set; }
    public Boolean Invert { get; set; }

    public Object Convert (Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
    {
      // Treat any non-null value that is not a Boolean as true.
      var boolValue = (value != null);
      if (value is Boolean)
      {
        boolValue = (Boolean)value;
      }

      // With value true and Invert false, true XOR false is true, giving TrueBrush. With Invert
      // true the result flips to FalseBrush, and null with Invert false yields FalseBrush.
      if (!(boolValue ^ Invert))
      {
        return FalseBrush;
      }
      return TrueBrush;
    }

    public Object ConvertBack (Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
    {
      // The converter is one-way, so any binding that writes back through it throws.
      throw new NotSupportedException();
    }
  }
}
