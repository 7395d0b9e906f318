/*
 * Messenger messages that carry a callback delegate, so a receiver can call back into the sender;
 * MessageAction<T> narrows this to a one-argument Action and blocks the untyped Execute.
 */
using System;
using GalaSoft.MvvmLight.Messaging;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    public class MessageWithCallback : MessageBase
    {
        private readonly Delegate _callback;

        public MessageWithCallback(Delegate callback)
            : this(null, callback)
        {
        }

        public MessageWithCallback(object sender, Delegate callback)
            : this(sender, null, callback)
        {
        }

        public MessageWithCallback(object sender, object target, Delegate callback)
            : base(sender, target)
        {
            // Checked before storing, so Execute never invokes a null delegate.
            CheckCallback(callback);
            _callback = callback;
        }

        public virtual object Execute(params object[] arguments)
        {
            // DynamicInvoke needs arguments that match the delegate's parameters in count and
            // type; an exception thrown by the callback arrives wrapped in
            // TargetInvocationException.
            return _callback.DynamicInvoke(arguments);
        }

        private static void CheckCallback(Delegate callback)
        {
            if (callback == null)
            {
                throw new ArgumentNullException(nameof(callback), "Callback may not be null");
            }
        }
    }

    public class MessageAction<TCallbackParameter> : MessageWithCallback
    {
        public MessageAction(Action<TCallbackParameter> callback)
            : this(null, callback)
        {
        }

        public MessageAction(object sender, Action<TCallbackParameter> callback)
            : this(sender, null, callback)
        {
        }

        public MessageAction(object sender, object target, Action<TCallbackParameter> callback)
            : base(sender, target, callback)
        {
        }

        public void Execute(TCallbackParameter parameter)
        {
            base.Execute(new object[] { parameter });
        }

        /// <summary>
        /// Making the untyped overload an Obsolete error forces callers onto the typed Execute,
        /// which still routes through the base method.
        /// </summary>
        [Obsolete("Use the typed Execute method instead", error: true)]
        public new object Execute(params object[] arguments)
        {
            return base.Execute(arguments);
        }
    }
}
