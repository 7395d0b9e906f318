namespace GalaSoft.MvvmLight.Messaging
{
    /// <summary>
    /// Base for all messages here. Sender and Target are set only by constructors or subclasses, so
    /// recipients can read them but not change them.
    /// </summary>
    public class MessageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBase"/> class.
        /// </summary>
        public MessageBase()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBase"/> class.
        /// </summary>
        /// <param name="sender">The message's sender. Expected to be non-null.</param>
        public MessageBase(object sender)
        {
            this.Sender = sender;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBase"/> class.
        /// </summary>
        /// <param name="sender">The message's sender. Expected to be non-null.</param>
        /// <param name="target">The message's intended target. Can be <c>null</c> if this
        /// message is intended for all recipients.</param>
        public MessageBase(object sender, object target)
            : this(sender)
        {
            // Sender is already set by the chained constructor when Target is assigned.
            this.Target = target;
        }

        /// <summary>
        /// Gets or sets the message's sender.
        /// </summary>
        public object Sender { get; protected set; }

        /// <summary>
        /// Gets or sets an object or a string used to differentiate recipients.
        /// Use it to determine the intended recipient of a message.
        /// </summary>
        public object Target { get; protected set; }
    }
}
