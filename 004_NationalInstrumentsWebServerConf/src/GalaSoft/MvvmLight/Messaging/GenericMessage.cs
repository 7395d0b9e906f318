namespace GalaSoft.MvvmLight.Messaging
{
    /// <summary>
    /// Carries one typed payload. Content has a protected setter so subclasses can fill it after
    /// construction; other code can only read it.
    /// </summary>
    public class GenericMessage<T> : MessageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericMessage{T}"/> class.
        /// </summary>
        /// <param name="content">The message content.</param>
        public GenericMessage(T content)
        {
            // This constructor leaves Sender and Target null.
            this.Content = content;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericMessage{T}"/> class.
        /// </summary>
        /// <param name="sender">The message's original sender.</param>
        /// <param name="content">The message content.</param>
        public GenericMessage(object sender, T content)
            : base(sender)
        {
            this.Content = content;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericMessage{T}"/> class.
        /// </summary>
        /// <param name="sender">The message's original sender.</param>
        /// <param name="target">The message's intended receiver. Can be <c>null</c> if
        /// no specific target is required or known.</param>
        /// <param name="content">The message content.</param>
        public GenericMessage(object sender, object target, T content)
            : base(sender, target)
        {
            this.Content = content;
        }

        /// <summary>
        /// Gets or sets the message's content.
        /// </summary>
        public T Content { get; protected set; }
    }
}
