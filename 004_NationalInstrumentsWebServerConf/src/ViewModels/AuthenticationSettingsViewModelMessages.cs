using System;
using GalaSoft.MvvmLight.Messaging;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// Messages the authentication settings send to the views.
    /// </summary>
    public static class AuthenticationSettingsViewModelMessages
    {
        public static readonly object Token = new object();

        /// <summary>
        /// Asks whether a new API key replaces the user's existing keys or is added beside them.
        /// </summary>
        public sealed class ShowReplaceApiKeyPrompt : MessageAction<ApiKeyReplacementMode>
        {
            public ShowReplaceApiKeyPrompt(int existingCount, Action<ApiKeyReplacementMode> callback) : base(callback)
            {
                ExistingCount = existingCount;
            }

            public int ExistingCount { get; }

            public static void Send(int existingCount, Action<ApiKeyReplacementMode> callback, IMessenger messenger = null)
            {
                (messenger ?? Messenger.Default).Send(new ShowReplaceApiKeyPrompt(existingCount, callback), Token);
            }
        }
    }
}
