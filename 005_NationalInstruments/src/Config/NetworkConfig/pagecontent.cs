using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Windows.Threading;
using NationalInstruments.Config.NetworkConfig.Certificates;
using NationalInstruments.Internal.MAX.Controls;
using NationalInstruments.Internal.MAX.Interop;
using NationalInstruments.Internal.MAX.ObjectModel;
using NationalInstruments.Internal.SystemApi;
using NationalInstruments.SystemApi;
using NationalInstruments.Config.NetworkConfig.Models;
using NationalInstruments.Config.NetworkConfig.Interop;

namespace NationalInstruments.Config.NetworkConfig
{
    /// <summary>
    /// NetworkSettingsViewFactory.
    /// </summary>
    [ExportViewFactory("{73122DF0-D3A2-426B-AEDD-0158DAD9200E}")]
    public class NetworkSettingsViewFactory : IViewFactory
    {
        /// <summary>
        /// View ID.
        /// </summary>
        public const string ViewId = "{73122DF0-D3A2-426B-AEDD-0158DAD9200E}";

        /// <summary>
        /// Implementation of IViewFactory.CreateView.
        /// </summary>
        /// <param name="itemUI"></param>
        /// <param name="site"></param>
        /// <returns></returns>
        public UIElement CreateView(object itemUI, NationalInstruments.Internal.MAX.Interop.IViewSite site)
        {
            PageContent page = new PageContent(new NetworkSettingsModel(new NetworkItem(itemUI, new Guid(ViewId))));
            page.RegisterViewSite(site);
            return page;
        }
    }

    /// <summary>
    /// Main page.
    /// </summary>
    public partial class PageContent : UserControl, IWarningDisplay
    {
        private List<FrameworkElement> _invalidControls = new List<FrameworkElement>();
        private Control _editingTextBox;

        public PageContent(NetworkSettingsModel model)
        {
            InitializeComponent();

            // Set the model as the data context of the page itself
            DataContext = model;

            CertificateManagementSection.InitializeItem(Model.Item);
        }

        #region " Properties "

        /// <summary>
        /// Current model.
        /// </summary>
        public NetworkSettingsModel Model
        {
            get
            {
                return (NetworkSettingsModel)DataContext;
            }
        }

        #endregion

        #region " Commands "

        /// <summary>
        /// Save the AdapterSources if they are dirty.
        /// </summary>
        public void BeginSave()
        {
            // An offline check returns before flushing, so a pending text edit stays in its box
            // and keeps the page dirty.
            if (Model.Item.GetSystemWebServerStatus() == SystemWebServerStatus.Offline)
            {
                // Nothing can be saved while the web server is offline
                return;
            }

            // Update any field that was being edited
            FlushEditingTextBox();

            // Check for any validation errors
            if (this.IsPageInvalid)
            {
                // Invalid controls are already reported to the user
                return;
            }

            Model.BeginSave();
        }

        /// <summary>
        /// Begin a query to update the connected cards and their status, as well as to refresh from initial associated data.
        /// </summary>
        private void BeginRefreshAndCheckPermissions()
        {
            this.BeginRefreshRevertHelper(false);
        }

        /// <summary>
        /// Cancel all unsaved changes.
        /// </summary>
        private void BeginRevert()
        {
            this.BeginRefreshRevertHelper(true);
        }

        /// <summary>
        /// Helper setup for the BeginRefreshAndCheckPermission and BeginRevert method.
        /// </summary>
        private void BeginRefreshRevertHelper(bool force)
        {
            // Update any field that was being edited
            this.FlushEditingTextBox();

            // Cancel and unset errors states
            this.RevertInvalidControls();

            this.RevertCertificateManagementUI();

            // Now revert every attribute on the page
            this.Model.Revert(force);
        }

        private void RevertCertificateManagementUI()
        {
            // Only a page that has lost write permission drops out of the certificate section;
            // with write access an open certificate view is left as it is.
            if (!this.Model.CanWrite)
            {
                if (CertificateManagementSection.Visibility == Visibility.Visible)
                {
                    CollapseCertificateManagementSection();
                }
            }
        }

        /// <summary>
        /// Generates and the save completion message.
        /// </summary>
        /// <param name="result"></param>
        private void ShowSaveCompletionMessage(ViewOperationResult result)
        {
            string message = null;

            // Map the result error code to user message to be displayed
            switch ((mxSysErrorCode)result.ErrorCode)
            {
                // S_FALSE counts as success; a null message collapses the warning box instead of
                // showing text.
                case mxSysErrorCode.S_OK:
                case mxSysErrorCode.S_FALSE:
                    message = null;
                    break;

                case mxSysErrorCode.E_SYSAPI_URI_UNAUTHORIZED:
                    message = StringLibrary.SaveAccessDeniedMessage;
                    break;

                case mxSysErrorCode.E_NISYSCFG_INVALID_IP:
                    message = string.Format(StringLibrary.ValidationErrorInvalidIP, this.FindAdapterNameThatFailedToSave());
                    break;

                case mxSysErrorCode.E_NISYSCFG_INVALID_SUBNET:
                    message = string.Format(StringLibrary.ValidationErrorInvalidSubnet, this.FindAdapterNameThatFailedToSave());
                    break;

                case mxSysErrorCode.E_NISYSCFG_INVALID_GATEWAY:
                    message = string.Format(StringLibrary.ValidationErrorInvalidGateway, this.FindAdapterNameThatFailedToSave());
                    break;

                case mxSysErrorCode.E_NISYSCFG_INVALID_DNS:
                    message = string.Format(StringLibrary.ValidationErrorInvalidDns, this.FindAdapterNameThatFailedToSave());
                    break;

                case mxSysErrorCode.E_SYSAPI_VALIDATION_VALUE:
                    message = string.Format(StringLibrary.ValidationErrorGeneral, this.FindAdapterNameThatFailedToSave());
                    break;

                case mxSysErrorCode.E_SYSAPI_VALIDATION_INCONSISTENT:
                    message = StringLibrary.ValidationErrorInconsistent;
                    break;

                default:
                    message = GetSaveFailureString();
                    break;
            }

            // Check DetailedResult strings of the ViewOperationResult for possibly better information
            if (!string.IsNullOrEmpty(message)
                && !string.IsNullOrEmpty(result.DetailedResult))
            {
                message += "\n" + string.Format(StringLibrary.ValidationErrorDetails, result.DetailedResult);
            }

            DisplayWarningMessage(message);
        }

        /// <summary>
        /// Gets the adapter name that we tried to save to.
        /// </summary>
        private string FindAdapterNameThatFailedToSave()
        {
            string adapterName = null;

            // Get the adapter name of any dirty adapter. We could have only one,
            // then we return that one. We could have more than one if below us
            // tries to update all adapters even if only one is dirty, then we
            // return nothing.
            foreach (var dirtySource in Model.NetworkAdapters.Where(a => a.IsDirty))
            {
                if(string.IsNullOrEmpty(adapterName))
                {
                    adapterName = dirtySource.RawAdapterName;
                }
                else
                {
                    // We found at least two so there is no way of telling which one caused
                    // the problem so reset and break
                    adapterName = null;
                    break;
                }
            }

            if (string.IsNullOrEmpty(adapterName))
            {
                // We could not find a specific entry, so show the target name.
                adapterName = (string)this.Model.Item.GetItemPropertyBag().GetPropertyOrDefault(AttributeTag.DriverUserAlias0, string.Empty);
            }

            return adapterName;
        }

        /// <summary>
        /// Either object in a binding changed dirty state.
        /// </summary>
        private void Source_IsDirtyChanged(object sender, IsDirtyChangedEventArgs e)
        {
            this.UpdateIsDirty();
        }

        #endregion
        #region " Display Logic

        // Manage the visibility of the certificates nod
        private void CertificateButton_Click(object sender, RoutedEventArgs e)
        {
            CertificateManagementSection.Reset();
            ExpandCertificateManagementSection();
        }

        // Manage the visibility of the certificates node
        private void CertificateManagementSection_Done(object sender, EventArgs e)
        {
            this.CollapseCertificateManagementSection();
        }

        private void ExpandCertificateManagementSection()
        {
            CertificateManagementSection.Visibility = Visibility.Visible;
            NetworkAdapterSection.Visibility = Visibility.Collapsed;
        }
        private void CollapseCertificateManagementSection()
        {
            CertificateManagementSection.Visibility = Visibility.Collapsed;
            NetworkAdapterSection.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Called when user clicks "make primary".
        /// </summary>
        private void MakePrimaryButton_Click(object sender, RoutedEventArgs e)
        {
            // Get the owning item
            NetworkAdapterSource adapterSource = (sender as Button)?.DataContext as NetworkAdapterSource;

            if (adapterSource != null)
            {
                // Check for dirty state, as we need to save changes first.
                if (this.IsPageDirty)
                {
                    MessageBox.Show(StringLibrary.MakePrimaryDirtyMessage,
                                    StringLibrary.MakePrimaryCaption,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Asterisk);
                    return;
                }

                // The model call runs only on Yes; closing the dialog counts as No.
                if (MessageBox.Show(StringLibrary.MakePrimaryWarningMessage,
                                    StringLibrary.MakePrimaryCaption,
                                    MessageBoxButton.YesNo,
                                    MessageBoxImage.Warning) == MessageBoxResult.Yes)
                {
                    this.Model.MakePrimary(adapterSource);
                }
            }
        }

        /// <summary>
        /// Tracks invalid controls in LayoutRoot.
        /// </summary>
        private void LayoutRoot_BindingValidationError(object sender, ValidationErrorEventArgs e)
        {
            // OriginalSource is the control whose binding failed; Validation.Error bubbles up here
            // because the bindings set NotifyOnValidationError.
            var control = (FrameworkElement) e.OriginalSource;
            
            ProcessInvalidControl(control, e.Action == ValidationErrorEventAction.Added, e.Error.ErrorContent);
        }

        private void ProcessInvalidControl(FrameworkElement control, bool isAdded, Object validationError)
        {
            if (isAdded)
            {
                // Added and Removed events come in pairs per binding error; the list may hold the
                // same control more than once, and Remove takes out only one entry.
                this._invalidControls.Add(control);
                this.Model.Item.SetViewIsValid(false);

                string errorMessage = null;

                // Check for unknown property name/value or unexpected data type/value errors
                NationalInstruments.Internal.MAX.Controls.PropertyRow parentRow;
                NationalInstruments.Config.NetworkConfig.Models.NetworkAdapterSource adapterSource;
                if (FindParentPropertyRow(control, out parentRow, out adapterSource))
                {
                    errorMessage = string.Format(StringLibrary.InvalidKnownPropertyMessage,
                        parentRow.Caption,
                        adapterSource.RawAdapterName);
                }
                else
                {
                    errorMessage = StringLibrary.InvalidSettingsMessage;
                }

                if (validationError != null)
                {
                    errorMessage += "\n" + string.Format(StringLibrary.ValidationErrorDetails, validationError);
                }

                this.DisplayWarningMessage(errorMessage);
            }
            else
            {
                this._invalidControls.Remove(control);

                // The view goes back to valid and the warning is hidden only after the last
                // invalid control is gone; one fixed field out of several keeps the error shown.
                if (!this.IsPageInvalid)
                {
                    this.Model.Item.SetViewIsValid(true);
                    this.DisplayWarningMessage(null);
                }
            }

            // Runs in both branches because IsPageDirty includes IsPageInvalid, so a change in
            // validity also changes the dirty flag sent to the host.
            this.UpdateIsDirty();
        }

        #endregion

        #region " Invalid Control Handling "

        /// <summary>
        /// For the specified control, search up the visual tree until we find a PropertyRow,
        /// which is the owning control in our UserControl.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="parentRow"></param>
        /// <param name="adapterSource"></param>
        /// <returns></returns>
        private bool FindParentPropertyRow(FrameworkElement control,
            out PropertyRow parentRow,
            out NetworkAdapterSource adapterSource)
        {
            FrameworkElement parent = control;
            while (parent != null)
            {
                // The walk starts from the control's parent, so the control itself is never
                // matched as a PropertyRow. A row whose DataContext is not an adapter is skipped
                // and the walk goes on upward.
                parent = VisualTreeHelper.GetParent(parent) as FrameworkElement;

                parentRow = parent as PropertyRow;

                if (parentRow != null)
                {
                    adapterSource = parentRow.DataContext as NetworkAdapterSource;
                    if (adapterSource != null)
                    {
                        return true;
                    }
                }
            }

            parentRow = null;
            adapterSource = null;
            return false;
        }

        #endregion

        #region " View Site Support "

        /// <summary>
        /// Registers the view site with the page.
        /// </summary>
        public void RegisterViewSite(NationalInstruments.Internal.MAX.Interop.IViewSite host)
        {
            // Warning displays are registered before the first refresh, so messages from that
            // refresh reach this page.
            this.CertificateManagementSection.CertificateModel.RegisterWarningDisplay(this);
            this.CertificateManagementSection.UploadModel.RegisterWarningDisplay(this);
            this.Model.RegisterWarningDisplay(this);

            // Set the initial state of the model
            this.BeginRefreshAndCheckPermissions();

            // Register view site for events
            host.RegisterMessageHandler("NI:MAX:ViewApply", this.ViewSite_ApplyRequested);
            host.RegisterMessageHandler("NI:MAX:ViewRevert", this.ViewSite_RevertRequested);
            host.RegisterMessageHandler("NI:MAX:OperationCompleted", this.ViewSite_OperationCompleted);
            host.RegisterMessageHandler("NI:MAX:PermissionsUpdated", this.ViewSite_PermissionsUpdated);
            host.RegisterMessageHandler(MessageConstants.RefreshConnectedState, this.ViewSite_RefreshConnectedState);

            // Only these two events and the model dirty handler are unsubscribed in
            // ViewSite_Destroyed; the message handlers are registered with the host without
            // matching removal here.
            host.Destroyed += this.ViewSite_Destroyed;
            host.RefreshRequested += this.ViewSite_RefreshRequested;
            this.Model.IsDirtyChanged += this.Source_IsDirtyChanged;
        }

        private void ViewSite_Destroyed(object sender, EventArgs e)
        {
            var viewSite = (NationalInstruments.Internal.MAX.Interop.IViewSite)sender;
            viewSite.Destroyed -= this.ViewSite_Destroyed;
            viewSite.RefreshRequested -= this.ViewSite_RefreshRequested;
            this.Model.IsDirtyChanged -= this.Source_IsDirtyChanged;

            // The model is disposed before DataContext is cleared; after this the Model property
            // returns null, so no handler on this page may run afterward.
            this.Model.Dispose();

            this.DataContext = null;
        }

        /// <summary>
        /// Set the warning display.
        /// </summary>
        public void DisplayWarningMessage(string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                // Collapsing leaves MessageBody.Text as it was; the storyboard fades the box out
                // over 0.2 s and then sets it to Collapsed.
                Storyboard storyboard = WarningMessageBox.Resources["CollapseStory"] as Storyboard;
                if (storyboard != null)
                {
                    storyboard.Begin();
                }
            }
            else
            {
                this.MessageBody.Text = message;
                // Made visible before the fade-in starts, because the collapse storyboard leaves
                // Visibility set to Collapsed.
                WarningMessageBox.Visibility = Visibility.Visible;

                Storyboard storyboard = WarningMessageBox.Resources["ExpandStory"] as Storyboard;
                if (storyboard != null)
                {
                    storyboard.Begin();
                }
            }
        }

        /// <summary>
        /// Event handler for the Apply message from the view site
        /// </summary>
        IntPtr ViewSite_ApplyRequested(IntPtr wParam, IntPtr lParam)
        {
            this.BeginSave();

            // Checked after BeginSave, so this reads the dirty state after FlushEditingTextBox has
            // pushed any pending text into the model.
            if (this.Model.NetworkAdapters.Any(a => a.IsAddressDirty))
            {
                // An address change can interrupt the connection to the target,
                // so hold back the result reporting for a short while.
                DeferResultReporting(lParam, 350);
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Defer result reporting and release unmanaged objects.
        /// </summary>
        /// <param name="pUnknown"></param>
        /// <param name="milliseconds"></param>
        private static void DeferResultReporting(IntPtr pUnknown, int milliseconds)
        {
            // The lParam of the Apply message is taken as an IUnknown for the result bag; the COM
            // object is released only in the timer handler, so it stays alive until the deferred
            // result is reported.
            var comObject = Marshal.GetObjectForIUnknown(pUnknown);

            var resultBag = (ImxViewMessageResultBag)comObject;

            // The cookie links the later AddResult call to this deferred report; the host waits
            // for that call before it treats the apply as complete.
            var cookie = resultBag.DeferResultReporting();

            var timer = new DispatcherTimer();
            
            EventHandler handler =
                delegate(object s, EventArgs e)
                {
                    // Stopped first so the handler runs once; a DispatcherTimer would otherwise
                    // tick again every interval and report and release the object a second time.
                    timer.Stop();

                    // Reports an empty result with code 0 once the delay has passed, regardless of
                    // how the save actually went.
                    resultBag.AddResult(cookie, IntPtr.Zero, 0, string.Empty);

                    if (Marshal.IsComObject(comObject))
                    {
                        Marshal.ReleaseComObject(comObject);
                    }
                };

            timer.Tick += handler;
            timer.Interval = TimeSpan.FromMilliseconds(milliseconds);
            timer.Start();
        }

        /// <summary>
        /// Event handler for the Revert message from the view site.
        /// </summary>
        IntPtr ViewSite_RevertRequested(IntPtr wParam, IntPtr lParam)
        {
            this.BeginRevert();
            return IntPtr.Zero;
        }

        /// <summary>
        /// Event handler for the Complete message from the view site
        /// </summary>
        IntPtr ViewSite_OperationCompleted(IntPtr wParam, IntPtr lParam)
        {
            // lParam points to a native ViewOperationResult and is copied into a managed struct;
            // only Save and Refresh results are handled.
            ViewOperationResult result = (ViewOperationResult)Marshal.PtrToStructure(lParam, typeof(ViewOperationResult));
            if (result.Command == ItemOperation.Save)
            {
                // The model handles the result before the message is built, so the dirty flags
                // that FindAdapterNameThatFailedToSave reads are the ones the model has after the
                // save.
                this.Model.OnSaveCompleted(result);

                this.ShowSaveCompletionMessage(result);
            }
            else if (result.Command == ItemOperation.Refresh)
            {
                this.Model.OnRefreshCompleted(result);
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Refresh was requested.
        /// </summary>
        void ViewSite_RefreshRequested(object sender, EventArgs e)
        {
            this.BeginRefreshAndCheckPermissions();
        }

        /// <summary>
        /// The permissions updated.
        /// </summary>
        IntPtr ViewSite_PermissionsUpdated(IntPtr wParam, IntPtr lParam)
        {
            // Queued on the dispatcher instead of run inline, so the refresh happens on the UI
            // thread after the host message handler has returned.
            this.Dispatcher.BeginInvoke((Action)BeginRefreshAndCheckPermissions);
            return IntPtr.Zero;
        }

        /// <summary>
        /// The web server is back online from a disruptive static IP change.
        /// </summary>
        private IntPtr ViewSite_RefreshConnectedState(IntPtr wParam, IntPtr lParam)
        {
            // Call the model directly to update the UX.
            this.Model.UpdatePermissions();
            this.Model.UpdateStatus();
            return IntPtr.Zero;
        }

        private void WarningMessageCloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.DisplayWarningMessage(null);
        }

        private string GetSaveFailureString()
        {
            return StringLibrary.SaveFailedMessage;
        }
        #endregion

        #region " Invalid/Dirty Support "

        /// <summary>
        /// Returns true if any attribute is marked invalid.
        /// </summary>
        private bool IsPageInvalid
        {
            get
            {
                return this._invalidControls.Count > 0;
            }
        }

        /// <summary>
        /// Returns true if any attribute is marked dirty.
        /// </summary>
        private bool IsPageDirty
        {
            get
            {
                return this.Model.IsDirty
                    || _editingTextBox != null
                    || this.IsPageInvalid;
            }
        }

        /// <summary>
        /// Updates the dirty state of the page.
        /// </summary>
        private void UpdateIsDirty()
        {
            this.Model.Item.SetViewIsDirty(this.IsPageDirty);
        }

        /// <summary>
        /// Search the page for controls marked invalid.
        /// </summary>
        private void RevertInvalidControls()
        {
            // Iterates over a snapshot because Update() and ProcessInvalidControl can remove
            // entries from _invalidControls while the loop runs; the Contains check skips controls
            // that Update() already cleared through a validation Removed event.
            foreach(var control in _invalidControls.ToArray())
            {
                var updatable = control.DataContext as IUpdatable;
                if (updatable != null)
                {
                    updatable.Update();
                }

                if (_invalidControls.Contains(control))
                {
                    ProcessInvalidControl(control, false, null);
                }
            }
        }

        /// <summary>
        /// assume the TextBox is editing.
        /// </summary>
        private void FlushEditingTextBox()
        {
            if (_editingTextBox != null)
            {
                // Both PasswordBox and TextBox edits are tracked in one field; a PasswordBox is
                // flushed through the PasswordHelper attached property because its Password cannot
                // be bound.
                DependencyProperty prop = _editingTextBox is PasswordBox ?
                        PasswordHelper.PasswordProperty :
                        TextBox.TextProperty;

                // Force the binding expression to copy over parsed text to source
                _editingTextBox.GetBindingExpression(prop)?.UpdateSource();

                // No longer editing
                _editingTextBox = null;
                
                this.UpdateIsDirty();
            }
        }

        /// <summary>
        /// Hook up the editing TextBox.
        /// </summary>
        private void PageContent_GotFocus(object sender, RoutedEventArgs e)
        {
            // Only enabled and editable boxes are hooked; LostFocus applies the same test, so
            // every subscription is matched by an unsubscription.
            if (e.OriginalSource is TextBox)
            {
                var textBox = (TextBox)e.OriginalSource;
                if (textBox.IsEnabled && ! textBox.IsReadOnly)
                {
                    textBox.TextChanged += this.TextBoxProperty_TextChanged;
                }
            }
            else if (e.OriginalSource is PasswordBox)
            {
                var passwordBox = (PasswordBox)e.OriginalSource;
                if (passwordBox.IsEnabled)
                {
                    passwordBox.PasswordChanged += this.PasswordBoxProperty_PasswordChanged;
                }
            }
        }

        private void TextBoxProperty_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only the first changed box is recorded; it stays recorded until it loses focus or is
            // flushed.
            if (_editingTextBox == null)
            {
                _editingTextBox = sender as TextBox;
                this.UpdateIsDirty();
            }
        }

        private void PasswordBoxProperty_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (_editingTextBox == null)
            {
                _editingTextBox = sender as PasswordBox;
                this.UpdateIsDirty();
            }
        }

        /// <summary>
        /// Unhook the editing TextBox.
        /// </summary>
        private void PageContent_LostFocus(object sender, RoutedEventArgs e)
        {
            Control control = null;

            if (e.OriginalSource is TextBox)
            {
                var textBox = (TextBox)e.OriginalSource;
                if (textBox.IsEnabled && ! textBox.IsReadOnly)
                {
                    textBox.TextChanged -= this.TextBoxProperty_TextChanged;
                    control = textBox;
                }
            }
            else if (e.OriginalSource is PasswordBox)
            {
                var passwordBox = (PasswordBox)e.OriginalSource;
                if (passwordBox.IsEnabled)
                {
                    passwordBox.PasswordChanged -= this.PasswordBoxProperty_PasswordChanged;
                    control = passwordBox;
                }
            }

            // Any tracked box losing focus ends the editing state, since its binding has committed
            // the value by default on LostFocus.
            if (_editingTextBox != null && control != null)
            {
                _editingTextBox = null;
                this.UpdateIsDirty();
            }
        }
        #endregion

        #region " Context Help "

        /// <summary>
        /// Property is an Adapter property, was it the Mode property? When the adapter
        /// is wireless, the help view shows the Wireless Mode help string instead.
        /// </summary>
        private void PropertyStack_MouseEnterProperty(object sender, PropertyHoverEventArgs e)
        {
            var propertyName = e.PropertyName;

            // Help keys are plain strings passed to the model; the wireless case swaps in a
            // different key for the same row.
            if (propertyName == "SysConfigAttribute.AdapterMode")
            {
                // Instead of Adapter Mode, show help for Wireless Mode when the adapter is wireless
                var propertyStack = (PropertyStack)sender;
                var source = propertyStack.DataContext as NetworkAdapterSource;

                if (source != null && source.IsAdapterWireless)
                {
                    propertyName = "SysConfigAttribute.WirelessMode";
                }
            }

            this.Model.UpdateContextHelp(propertyName);
        }

        /// <summary>
        /// Show help for the Make Primary button.
        /// </summary>
        private void MakePrimaryButton_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Model.UpdateContextHelp("Command.MakePrimary");
        }

        #endregion

        #region " AsyncChoiceComboBox Support "

        private void AsyncChoiceComboBox_DropDownOpened(object sender, EventArgs e)
        {
            ((sender as ComboBox)?.Tag as IGetChoicesAsync)?.BeginChoiceUpdate();
        }

        #endregion

        private void StatusCommand_Click(object sender, RoutedEventArgs e)
        {
            // Each status button's Tag is bound to an Action from the status object; a command
            // that is null leaves the Tag null, so the click does nothing.
            Button button = e.OriginalSource as Button;

            // Note - delegate is set in xaml
            Action action = button.Tag as Action;
            if (action != null)
            {
                action();
            }
        }
    }
}
