using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using NationalInstruments.Internal.MAX.Controls;
using NationalInstruments.Internal.MAX.Interop;
using NationalInstruments.Config.TimeConfig.Models;

/// <summary>
/// The date time namespace.
/// </summary>
namespace NationalInstruments.Config.TimeConfig
{
    /// <summary>
    /// Interaction logic for TimeConfigPage.xaml
    /// </summary>
    [SuppressMessage(tags.AABI.Help.GENERAL, tags.AABI.Help.CLASS_COMMENT_MISSING)]
    public partial class TimeConfigPage : UserControl
    {
        /// <summary>
        /// Context help property name for the current date.
        /// </summary>
        private const string DatePropertyName = "SysConfigAttribute.SystemCurrentDate";
        /// <summary>
        /// Context help property name for the current time.
        /// </summary>
        private const string TimePropertyName = "SysConfigAttribute.SystemCurrentTime";
        /// <summary>
        /// Context help property name for the time zone.
        /// </summary>
        private const string TimeZonePropertyName = "SysConfigAttribute.SystemTimeZone";
        /// <summary>
        /// Context help property name for DST.
        /// </summary>
        private const string DSTPropertyName = "SysConfigAttribute.SystemIsDST";

        /// <summary>
        /// Result code for an access denied save.
        /// </summary>
        private const int AccessDeniedResult = -2147220611;
        /// <summary>
        /// Result code for a validation error.
        /// </summary>
        private const int ValidationErrorResult = -2147220609;
        /// <summary>
        /// Result code for an inconsistent target state.
        /// </summary>
        private const int ValidationTargetInconsistent = -2147220608;
        /// <summary>
        /// Result code for success.
        /// </summary>
        private const int SuccessResult = 0;
        /// <summary>
        /// Result code for success with warnings.
        /// </summary>
        private const int SuccessWithWarningsResult = 1;

        /// <summary>
        /// Reference to the editing text box
        /// </summary>
        private TextBox _editingTextBox;

        /// <summary>
        /// This is used by the viewsite message handler to determine if DST is 
        /// supported for the current target.
        /// </summary>
        public bool DSTSupported
        {
            get;
            set;
        } = true;

        /// <summary>
        /// TimeConfigPage constructor
        /// </summary>
        public TimeConfigPage(TimeSettingsModel timeSettings)
        {
            // The model is assigned and set as DataContext before InitializeComponent, so bindings
            // declared in XAML resolve against it as soon as they are created.
            this.DateTimeModel = timeSettings;
            this.DataContext = DateTimeModel;
            InitializeComponent();
        }

        /// <summary>
        /// Gets the date and time settings model.
        /// </summary>
        public TimeSettingsModel DateTimeModel { get; }

        /// <summary>
        /// Registers the view site.
        /// </summary>
        /// <param name="host">The host.</param>
        public void RegisterViewSite(IViewSite host)
        {
            // Each handler returns IntPtr.Zero; these are message-style callbacks, so a handler
            // must not throw back into the host.
            host.RegisterMessageHandler("NI:MAX:ViewApply", this.ViewSite_ApplyRequested);
            host.RegisterMessageHandler("NI:MAX:ViewRevert", this.ViewSite_RevertRequested);
            host.RegisterMessageHandler("NI:MAX:OperationCompleted", this.ViewSite_OperationCompleted);
            host.RegisterMessageHandler("NI:MAX:PermissionsUpdated", this.ViewSite_PermissionsUpdated);
            host.RegisterMessageHandler(MessageConstants.RefreshConnectedState, this.ViewSite_RefreshConnectedState);

            // Both events are unhooked in ViewSite_Destroyed; a new subscription here needs a
            // matching removal there.
            host.Destroyed += this.ViewSite_Destroyed;
            host.RefreshRequested += this.ViewSite_RefreshRequested;
        }

        /// <summary>
        /// Respond to view site destroyed to unbind the context and unhook viewsite events.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void ViewSite_Destroyed(object sender, EventArgs e)
        {
            IViewSite host = (IViewSite)sender;
            host.Destroyed -= this.ViewSite_Destroyed;
            host.RefreshRequested -= this.ViewSite_RefreshRequested;
            // The model is disposed before the DataContext is cleared, and the page must not touch
            // DateTimeModel after this point.
            DateTimeModel.Dispose();
            this.DataContext = null;
        }

        /// <summary>
        /// Register to be alerted when the settings are reverted successfully
        /// as well as to process updates for the connected state of the view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        void LayoutRoot_Loaded(object sender, RoutedEventArgs e)
        {
            // The background is set before permissions are checked so a disconnected target is
            // greyed even while permission state is still unknown.
            UpdateVisualsForConnectedStatus();

            // Subscribed before CheckPermissions because CheckPermissions starts a revert, whose
            // completion must reach DisplayRevertMessage.
            DateTimeModel.RevertCompleted += DateTimeModel_RevertCompleted;
            CheckPermissions();
        }

        /// <summary>
        /// Responds to the revert completing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NationalInstruments.Config.TimeConfig.Models.RevertCompletedEventArgs"/> instance containing the event data.</param>
        private void DateTimeModel_RevertCompleted(object sender, RevertCompletedEventArgs e)
        {
            // The revert may change what the model reports, so the enabled state is recomputed
            // after the message.
            DisplayRevertMessage(e.ResultCode);
            UpdateDateTimeControlsEnabled();
        }

        /// <summary>
        /// Updates the background based on connected status.
        /// </summary>
        private void UpdateVisualsForConnectedStatus()
        {
            // A connected target gets the window colour, a disconnected one the control colour,
            // matching how disabled panels look.
            bool connected = DateTimeModel.Item.IsTargetConnected();
            this.OuterScrollBar.Background = new SolidColorBrush(connected
                    ? SystemColors.WindowColor
                    : SystemColors.ControlColor);
        }

        /// <summary>
        /// The view site applied the configuration to the target.
        /// </summary>
        /// <param name="wParam">The w param.</param>
        /// <param name="lParam">The l param.</param>
        /// <returns></returns>
        IntPtr ViewSite_ApplyRequested(IntPtr wParam, IntPtr lParam)
        {
            BeginSave();
            return IntPtr.Zero;
        }

        /// <summary>
        /// Start the save process by flushing any pending edit and
        /// asking the model to save.
        /// </summary>
        void BeginSave()
        {
            // Saving is skipped entirely when the web server status is WebServerError; no message
            // is shown for that case.
            if (DateTimeModel.Item.GetSystemWebServerStatus() != SystemWebServerStatus.WebServerError)
            {
                // The text box edit is pushed into the model first, otherwise a time typed but not
                // yet committed would be left out of the save.
                FlushEditingTextBox();
                DateTimeModel.Save();
            }
        }

        /// <summary>
        /// Handles the RevertRequested event of the viewsite control.
        /// </summary>
        /// <param name="wParam">The w param.</param>
        /// <param name="lParam">The l param.</param>
        /// <returns></returns>
        IntPtr ViewSite_RevertRequested(IntPtr wParam, IntPtr lParam)
        {
            RevertDateTime();
            return IntPtr.Zero;
        }

        /// <summary>
        /// Handles the RefreshRequested event of the viewSite control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ViewSite_RefreshRequested(object sender, EventArgs e)
        {
            // A refresh reloads the target's values through the same path as Revert, discarding
            // unsaved edits.
            RevertDateTime();
        }

        /// <summary>
        /// Handles the RefreshConnectedState event of the viewSite control.
        /// </summary>
        /// <param name="wParam">The w param.</param>
        /// <param name="lParam">The l param.</param>
        /// <returns></returns>
        private IntPtr ViewSite_RefreshConnectedState(IntPtr wParam, IntPtr lParam)
        {
            UpdateVisualsForConnectedStatus();
            UpdateDateTimeControlsEnabled();

            return IntPtr.Zero;
        }

        /// <summary>
        /// Handles the <see cref="E:PermissionsUpdated" /> event.
        /// </summary>
        /// <param name="wParam">The w param.</param>
        /// <param name="lParam">The l param.</param>
        /// <returns>Always returns <see cref="IntPtr.Zero"/></returns>
        private IntPtr ViewSite_PermissionsUpdated(IntPtr wParam, IntPtr lParam)
        {
            CheckPermissions();
            return IntPtr.Zero;
        }

        /// <summary>
        /// Process a save operation when it's completed
        /// </summary>
        /// <returns></returns>
        IntPtr ViewSite_OperationCompleted(IntPtr wParam, IntPtr lParam)
        {
            // lParam must point to a ViewOperationResult laid out for marshalling; only save
            // completions are handled, other commands are ignored.
            ViewOperationResult result = (ViewOperationResult)Marshal.PtrToStructure(
                                             lParam,
                                             typeof(ViewOperationResult));

            if (result.Command == ItemOperation.DoSaveWork)
            {
                SaveOperationCompleted(result.ErrorCode, result.DetailedResult);
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Process a save operation when it's completed
        /// </summary>
        /// <param name="resultCode">The resultCode -- this is a configuration targeting result code.</param>
        /// <param name="detailedMessage">The detailed message of the configuration targeting result</param>
        void SaveOperationCompleted(int resultCode, string detailedMessage)
        {
            // The model is told the result before any message is built so its state is updated
            // even when no warning is shown.
            DateTimeModel.OnSaveCompleted(resultCode);

            string warningMessage;
            string source = DateTimeModel.DeviceName;

            switch (resultCode)
            {
                case AccessDeniedResult:
                    {
                        warningMessage = StringLibrary.SaveAccessDeniedMessage;
                        break;
                    }

                case ValidationErrorResult:
                    {
                        // With no device name the generic validation text is used rather than
                        // formatting an empty name into the message.
                        if (string.IsNullOrEmpty(source))
                        {
                            warningMessage = StringLibrary.ValidationErrorGeneral;
                        }
                        else
                        {
                            warningMessage = string.Format(StringLibrary.ValidationErrorSource, source);
                        }

                        break;
                    }

                case ValidationTargetInconsistent:
                    {
                        // Unlike the validation case, the device name is formatted in even when it
                        // is null or empty.
                        warningMessage =
                            string.Format(StringLibrary.ValidationErrorSourceInconsistent, source);
                        break;
                    }

                // Success and success with warnings both clear the banner; DisplayWarningMessage
                // with null collapses it.
                case SuccessResult:
                    {
                        // Operation succeeded
                        warningMessage = null;

                        break;
                    }

                case SuccessWithWarningsResult:
                    {
                        // Operation succeeded, but encountered non-critical warnings.
                        warningMessage = null;
                        break;
                    }

                // Any other code, including unlisted negative HRESULTs, gets the generic save
                // failure text.
                default:
                    {
                        // Operation failed
                        warningMessage = StringLibrary.SaveErrorDescription;

                        break;
                    }
            }

            // Details are appended only when there is already a warning, so a successful save
            // never shows detail text alone.
            if (!string.IsNullOrEmpty(warningMessage) && !string.IsNullOrEmpty(detailedMessage))
            {
                warningMessage = warningMessage + "\n" + string.Format(
                    StringLibrary.ValidationErrorDetails, 
                    detailedMessage);
            }

            DisplayWarningMessage(warningMessage);
        }

        /// <summary>
        /// Reverts the date and time.
        /// </summary>
        public void RevertDateTime()
        {
            if (DateTimeModel.Item.GetSystemWebServerStatus() != SystemWebServerStatus.WebServerError)
            {
                DateTimeModel.Revert();
            }
        }

        /// <summary>
        /// Updates the controls based on permissions
        /// </summary>
        [SuppressMessage(tags.AABI.Performance.GENERAL, tags.AABI.Performance.PROPERTY_SET_COMPLEXITY)]
        void UpdateDateTimeControlsEnabled()
        {
            // Get write-accessibility
            bool canWrite = DateTimeModel.CanWrite;
            // CanRead is a nullable bool; a null value, meaning permissions not yet known, counts
            // as not readable here.
            bool isDateTimeEnabled = DateTimeModel.IsDateTimeSupported && canWrite && DateTimeModel.CanRead == true;
            // Each cover rectangle is shown exactly when its control is disabled, so mouse-enter
            // still updates context help over a disabled control.
            Visibility visibility = isDateTimeEnabled ? Visibility.Collapsed : Visibility.Visible;

            this.CurrentDateControl.IsEnabled = isDateTimeEnabled;
            this.CurrentDateCover.Visibility = visibility;
            this.CurrentTimeControl.IsEnabled = isDateTimeEnabled;
            this.CurrentTimeCover.Visibility = visibility;
            this.CurrentTimeLabel.Foreground = CreateLabelBrush(isDateTimeEnabled);
            this.CurrentTimeControl.Foreground = CreateLabelBrush(isDateTimeEnabled);

            // When the model reports unavailable, time zone and DST are locked regardless of
            // connection or write rights.
            if (DateTimeModel.IsUnavailable)
            {
                TimezoneControl.IsEnabled = false;
                TimeZoneCover.Visibility = Visibility.Visible;
                DSTControl.IsEnabled = false;
                DSTCover.Visibility = Visibility.Visible;
                TimeZoneLabel.Foreground = CreateLabelBrush(false);
                ShowWarningMessage();
            }
            else
            {
                bool connected = DateTimeModel.Item.IsTargetConnected();

                bool isTimeZoneEnabled = connected && canWrite;
                TimezoneControl.IsEnabled = isTimeZoneEnabled;
                TimeZoneCover.Visibility = isTimeZoneEnabled ? Visibility.Collapsed : Visibility.Visible;

                // DST requires everything the time zone needs plus DSTSupported, so it can never
                // be enabled while the time zone is disabled.
                bool isDSTEnabled = isTimeZoneEnabled && DSTSupported;
                DSTControl.IsEnabled = isDSTEnabled;
                DSTCover.Visibility = isDSTEnabled ? Visibility.Collapsed : Visibility.Visible;

                TimeZoneLabel.Foreground = CreateLabelBrush(isTimeZoneEnabled);

                // A disconnected target hides the explanation box instead of showing a permission
                // reason.
                if (isDateTimeEnabled || !connected)
                {
                    DateTimeDisabledMessageBox.Visibility = Visibility.Collapsed;
                }
                else
                {
                    ShowWarningMessage();
                }
            }
        }

        /// <summary>
        /// Displays the appropriate warning message.
        /// </summary>
        void ShowWarningMessage()
        {
            if (!DateTimeModel.Item.IsTargetConnected())
            {
                DateTimeDisabledMessageBox.Visibility = Visibility.Collapsed;
            }
            else
            {
                // The order matters: unknown permissions are reported before the link-local host
                // check, which comes before read and write checks.
                if (DateTimeModel.CanRead == null)
                {
                    DateTimeDisabledMessage.Text = StringLibrary.CheckingPermissionsMessage;
                }
                else if (DateTimeModel.Item.GetLastWorkingTargetHost() == "0.0.0.0")
                {
                    DateTimeDisabledMessage.Text = StringLibrary.TimeSettingsUnavailableMessage;
                }
                else if (DateTimeModel.CanRead == false)
                {
                    DateTimeDisabledMessage.Text = StringLibrary.NoReadPermissionsMessage;
                }
                else if (!DateTimeModel.CanWrite)
                {
                    // Check to see if we're locked.  We can infer that there is no 
                    // web server running on the target, since we couldn't read the 
                    // lock status.  This is required in some situations where we 
                    // can't check the target's web server status or verify our permissions.
                    if (DateTimeModel.Item.GetSystemWebServerStatus() == SystemWebServerStatus.NoWebServer
                        && DateTimeModel.Item.SupportsLegacyLocking())
                    {
                        DateTimeDisabledMessage.Text = StringLibrary.LockedTargetMessage;
                    }
                    else
                    {
                        DateTimeDisabledMessage.Text = StringLibrary.NoWritePermissionsMessage;
                    }
                }
                else
                {
                    DateTimeDisabledMessage.Text = StringLibrary.DateTimeUnavailableMessage;
                }

                // Reached for every connected case, so a connected target always ends with the
                // explanation box visible from here.
                DateTimeDisabledMessageBox.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Display the given message.
        /// </summary>
        /// <param name="message">The warning message to be displayed to the user.</param>
        internal void DisplayWarningMessage(string message)
        {
            // A null or empty message keeps the collapse story; the old text stays in MessageBody
            // while it fades out.
            string storyboardName = "CollapseStory";

            if (!string.IsNullOrEmpty(message))
            {
                MessageBody.Text = message;
                // Visibility is set before the fade-in because the collapse story ends by
                // collapsing the box.
                WarningMessageBox.Visibility = Visibility.Visible;
                storyboardName = "ExpandStory";
            }

            var resource = WarningMessageBox.Resources[storyboardName] as System.Windows.Media.Animation.Storyboard;
            // If a storyboard key is renamed in XAML the lookup yields null and the animation is
            // silently skipped.
            resource?.Begin();
        }

        /// <summary>
        /// Handle the warning message close button.
        /// </summary>
        private void WarningMessageCloseButton_Click(object sender, RoutedEventArgs e)
        {
            DisplayWarningMessage(null);
        }

        /// <summary>
        /// Checks permissions.
        /// </summary>
        private void CheckPermissions()
        {
            // The model refreshes its permission state first; the revert and visibility updates
            // below read CanRead and CanWrite from it.
            DateTimeModel.OnPermissionsChanged();

            this.RevertDateTime();
            this.UpdateCanRead();
            this.UpdateDateTimeControlsEnabled();

            // The description shows only with both read and write rights; a null CanRead hides it.
            this.DateTimeDescription.Visibility = DateTimeModel.CanRead == true && DateTimeModel.CanWrite ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Updates the can read.
        /// </summary>
        void UpdateCanRead()
        {
            // Data stays hidden while CanRead is null as well as when it is false.
            this.DateTimeData.Visibility =
                DateTimeModel.CanRead == true ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Handle the Time Selector Got Focus event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyTimeUpDown_GotFocus(object sender, RoutedEventArgs e)
        {
            // Clock updates are paused while the time box has focus so ticking does not overwrite
            // the user's typing.
            this.DateTimeModel.PauseClockUpdate();
            _editingTextBox = (TextBox)sender;
        }

        /// <summary>
        /// Handle the Time Selector Lost Focus event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyTimeUpDown_LostFocus(object sender, RoutedEventArgs e)
        {
            _editingTextBox = null;
            this.DateTimeModel.ResumeClockUpdate();
        }

        /// <summary>
        /// Determine if and what to display when a revert attempt is returned to
        /// us from the view data controller
        /// </summary>
        /// <param name="resultCode">The revert result code</param>
        /// <returns>The message to display to the user</returns>
        [SuppressMessage(tags.AABI.Correctness.GENERAL, tags.AABI.Correctness.SWITCH_DEFAULT)]
        [SuppressMessage(tags.AABI.Design.GENERAL, tags.AABI.Design.SWITCH_STATEMENT)]
        private string DisplayRevertMessage(int resultCode)
        {
            string message = null;

            // Negative HRESULTs are considered errors.  We want any that signal
            // a failure rather than an access denied state.
            if (resultCode < 0 && resultCode != AccessDeniedResult)
            {
                message = StringLibrary.RevertFailedMessageSvrUnknownError;
            }

            DisplayWarningMessage(message);
            return message;
        }

        /// <summary>
        /// Updates the source of the current editing text box, if any.
        /// </summary>
        void FlushEditingTextBox()
        {
            // The reference is cleared after one flush so a later save does not push the same edit
            // again.
            if (_editingTextBox != null)
            {
                var bindingExpression = _editingTextBox.GetBindingExpression(TextBox.TextProperty);
                // A text box without a Text binding is skipped without error.
                bindingExpression?.UpdateSource();

                this._editingTextBox = null;
            }
        }

        /// <summary>
        /// Factory method to create a brush for solitary labels not otherwise in a control
        /// </summary>
        /// <param name="isEnabled">whether or not the source control is enabled</param>
        /// <returns>brush</returns>
        private static Brush CreateLabelBrush(bool isEnabled)
        {
            // This is to be used instead of <SolidColorBrush x:Static="{x:Static utility:TextBoxBase.UnfocusedTextBrushKey}" /> which results in inheritance demand failed error.
            return new SolidColorBrush(isEnabled ? Colors.Black : Color.FromArgb(255, 0xCC, 0xCC, 0xCC));
        }

        /// <summary>
        /// Workaround: try to prevent the calendar from locking the mouse - use
        /// ReleaseMouseCapture() if we see it get locked.
        /// </summary>
        private void Calendar_GotMouseCapture(object sender, MouseEventArgs e)
        {
            UIElement orig = e.OriginalSource as UIElement;

            // Only day buttons and the calendar item lose capture; capture taken by other calendar
            // parts is left alone.
            if (orig is System.Windows.Controls.Primitives.CalendarDayButton
                || orig is System.Windows.Controls.Primitives.CalendarItem)
            {
                orig.ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// Updates the context help topic based on mouse enter.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void Calendar_MouseEnter(object sender, MouseEventArgs e)
        {
            DateTimeModel.UpdateContextHelp(DatePropertyName);
        }

        /// <summary>
        /// Updates the context help topic based on mouse enter.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void CurrentTime_MouseEnter(object sender, MouseEventArgs e)
        {
            DateTimeModel.UpdateContextHelp(TimePropertyName);
        }

        /// <summary>
        /// Updates the context help topic based on mouse enter.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void TimeZone_MouseEnter(object sender, MouseEventArgs e)
        {
            DateTimeModel.UpdateContextHelp(TimeZonePropertyName);
        }

        /// <summary>
        /// Updates the context help topic based on mouse enter.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void DSTControl_MouseEnter(object sender, MouseEventArgs e)
        {
            DateTimeModel.UpdateContextHelp(DSTPropertyName);
        }
    }
}
