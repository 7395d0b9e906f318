using GalaSoft.MvvmLight.Messaging;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// Messages the main window's view models send to the views.
    /// </summary>
    public static class MainViewModelMessages
    {
        public static readonly object Token = new object();

        /// <summary>
        /// Shows a list of configuration errors.
        /// </summary>
        public sealed class ShowConfigurationErrors : GenericMessage<IConfigurationErrorsViewModel>
        {
            public ShowConfigurationErrors(IConfigurationErrorsViewModel errors) : base(errors)
            {
            }

            public static void Send(IConfigurationErrorsViewModel errors, IMessenger messenger = null)
            {
                (messenger ?? Messenger.Default).Send(new ShowConfigurationErrors(errors), Token);
            }
        }

        /// <summary>
        /// Shows the preset wizard over the main window (after a reset to defaults).
        /// </summary>
        public sealed class ShowPresetWizard : GenericMessage<IMainWindowViewModel>
        {
            public ShowPresetWizard(IMainWindowViewModel sender) : base(sender, sender)
            {
            }

            public static void Send(IMainWindowViewModel sender, IMessenger messenger = null)
            {
                (messenger ?? Messenger.Default).Send(new ShowPresetWizard(sender), Token);
            }
        }
    }
}
