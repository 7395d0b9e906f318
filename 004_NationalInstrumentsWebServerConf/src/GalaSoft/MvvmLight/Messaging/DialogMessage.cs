using System;
using System.Windows;

namespace GalaSoft.MvvmLight.Messaging
{
    /// <summary>
    /// A message class used in conjunction with <see cref="DialogServices"/>, it sends buttons/options information
    /// to the registered recipient. It is not recommended to use this class outside of 
    /// <see cref="DialogServices"/>' methods.
    /// </summary>
    [Obsolete("This class is not recommended because it uses MessageBoxResult which is not good in VMs. See http://www.galasoft.ch/s/dialogmessage.")]
    public class DialogMessage : GenericMessage<string>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DialogMessage"/> class.
        /// </summary>
        /// <param name="content">The message content (for example the message to be displayed
        /// in a dialog).</param>
        /// <param name="callback">The callback to execute after the message was processed
        /// (for example after the dialog was answered by the user).</param>
        public DialogMessage(string content, Action<MessageBoxResult> callback)
            : base(content)
        {
            // Callback may be null; ProcessCallback then does nothing.
            Callback = callback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DialogMessage"/> class.
        /// </summary>
        /// <param name="sender">The message's original sender (the object that broadcasts the
        /// message using the Send or Publish methods).</param>
        /// <param name="content">The message content (for example the message to be displayed
        /// in a dialog).</param>
        /// <param name="callback">The callback to execute after the message was processed
        /// (for example after the dialog was answered by the user).</param>
        public DialogMessage(object sender, string content, Action<MessageBoxResult> callback)
            : base(sender, content)
        {
            // Sender is stored by the base constructor; Target stays null.
            Callback = callback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DialogMessage"/> class.
        /// </summary>
        /// <param name="sender">The message's original sender (the object that broadcasts the
        /// message using the Send or Publish methods).</param>
        /// <param name="target">A secondary sender, often the object to which the
        /// <see cref="Sender"/> wants to send the message.</param>
        /// <param name="content">The message content (for example the message to be displayed
        /// in a dialog).</param>
        /// <param name="callback">The callback to execute after the message was processed
        /// (for example after the dialog was answered by the user).</param>
        public DialogMessage(object sender, object target, string content, Action<MessageBoxResult> callback)
            : base(sender, target, content)
        {
            // Sender and Target are both stored by the base constructors.
            Callback = callback;
        }

        /// <summary>
        /// Gets or sets the buttons that can be clicked by the user on 
        /// the displayed dialog.
        /// </summary>
        public MessageBoxButton Button
        {
            // No constructor sets this or the other display properties, so each stays at its enum
            // default unless the sender assigns it before sending.
            get;
            set;
        }

        /// <summary>
        /// Gets the callback that must be executed to confirm that the message was processed
        /// (for example the callback of a user acknowledging the message by clicking OK in
        /// dialog).
        /// </summary>
        public Action<MessageBoxResult> Callback
        {
            get;
            // Assigned only in the constructors, so a recipient cannot replace the callback after
            // the message is sent.
            private set;
        }

        /// <summary>
        /// Gets or sets the dialog's caption (typically its name).
        /// </summary>
        public string Caption
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the default result that will be passed to
        /// the callback at the end of the timeout, if the user
        /// doesn't respond to the dialog.
        /// </summary>
        public MessageBoxResult DefaultResult
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the icon to display to the user.
        /// </summary>
        public MessageBoxImage Icon
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the options to modify the display
        /// of the dialog.
        /// </summary>
        public MessageBoxOptions Options
        {
            get;
            set;
        }

        /// <summary>
        /// Executes the callback that confirm the processing of this message.
        /// </summary>
        /// <param name="result">The button that was clicked by the user on
        /// the dialog.</param>
        public void ProcessCallback(MessageBoxResult result)
        {
            // A missing callback is skipped rather than invoked, so a message sent without one can
            // still be processed.
            if (Callback != null)
            {
                Callback(result);
            }
        }
    }
}
