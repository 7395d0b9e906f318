using GalaSoft.MvvmLight.Messaging;
using System;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Authz.Mappings;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
    /// <summary>
    /// Available IMessenger tokens for message types for role models.
    /// </summary>
    public static class RoleStoreMessages
    {
        /// <summary>
        /// Token for all messages defined within <see cref="RoleStoreMessages"/> types.
        /// </summary>
        public static readonly object Token = new object();

        /// <summary>
        /// Provide an action to prompt the user to enable the Windows object provider.
        /// Callback is true if the user enabled the provider, otherwise false.
        /// </summary>
        public sealed class ShowWindowsProviderDisabledPrompt : MessageAction<bool>
        {
            /// <summary>
            /// Constructs a new callback action that will prompt the user to enable the provider.
            /// </summary>
            /// <param name="callback">True if the user enabled the provider, false otherwise.</param>
            public ShowWindowsProviderDisabledPrompt(Action<bool> callback) : base(callback)
            {
            }

            /// <summary>
            /// Send a ShowWindowsProviderDisabledPrompt message over the messenger.
            /// </summary>
            /// <param name="callback">What to invoke after the dialog choice is complete. True if the user enabled the provider.</param>
            /// <param name="messenger">The messenger to use. If null, use the default instance.</param>
            public static void Send(Action<bool> callback, IMessenger messenger = null)
            {
                (messenger ?? Messenger.Default).Send(new ShowWindowsProviderDisabledPrompt(callback), Token);
            }
        }

        /// <summary>
        /// Provide an action to prompt the user to select Windows accounts.
        /// Callback is an array containing the account they chose, or null if they opt to cancel.
        /// </summary>
        public sealed class BrowseForWindowObjects : MessageAction<string[]>
        {
            /// <summary>
            /// Constructs a new callback action for the object selection action.
            /// </summary>
            /// <param name="multiSelect">True to allow multiple account selection, false otherwise.</param>
            /// <param name="includeLocal">True to include machine-local accounts in the selection dialog, otherwise false.</param>
            /// <param name="includeDomain">True to include domain accounts in the selection dialog, otherwise false.</param>
            /// <param name="restrictToJoinedDomain">True to only allow querying accessible domains, otherwise false.</param>
            /// <param name="callback">What to invoke after the dialog choice is complete. Receives the chosen accounts, or null if cancelled.</param>
            public BrowseForWindowObjects(bool multiSelect, bool includeLocal, bool includeDomain, bool restrictToJoinedDomain, Action<string[]> callback) : base(callback)
            {
                // These values are only carried to whichever receiver shows the account picker;
                // nothing here acts on them.
                MultiSelect = multiSelect;
                IncludeLocalAccounts = includeLocal;
                IncludeDomainAccounts = includeDomain;
                RestrictToJoinedDomain = restrictToJoinedDomain;
            }

            /// <summary>
            /// When true, local machine accounts will be included if the user is browsing for user or group accounts.
            /// </summary>
            public bool IncludeLocalAccounts { get; }

            /// <summary>
            /// When true, accessible domain accounts will be included if the user is browsing for user or group accounts.
            /// </summary>
            public bool IncludeDomainAccounts { get; }

            /// <summary>
            /// When true, users can shift-click to select multiple objects.
            /// </summary>
            public bool MultiSelect { get; }

            /// <summary>
            /// When enabled, only allow searching accessible domains, including: the current domain, domains with explicit two-way trusts,
            /// domains extended by enterprise (up/down trust chaining), and global catalog entries.
            /// </summary>
            public bool RestrictToJoinedDomain { get; }

            /// <summary>
            /// Send a BrowseForWindowObjects message over the messenger.
            /// </summary>
            /// <param name="multiSelect">True to allow multiple account selection, false otherwise.</param>
            /// <param name="includeLocal">True to include machine-local accounts in the selection dialog, otherwise false.</param>
            /// <param name="includeDomain">True to include domain accounts in the selection dialog, otherwise false.</param>
            /// <param name="restrictToJoinedDomain">True to only allow querying accessible domains, otherwise false.</param>
            /// <param name="callback">What to invoke after the dialog choice is complete. Receives the chosen accounts, or null if cancelled.</param>
            /// <param name="messenger">The messenger to use. If null, use the default instance.</param>
            public static void Send(bool multiSelect, bool includeLocal, bool includeDomain, bool restrictToJoinedDomain, Action<string[]> callback, IMessenger messenger = null)
            {
                (messenger ?? Messenger.Default).Send(new BrowseForWindowObjects(multiSelect, includeLocal, includeDomain, restrictToJoinedDomain, callback), Token);
            }
        }
    }
}
