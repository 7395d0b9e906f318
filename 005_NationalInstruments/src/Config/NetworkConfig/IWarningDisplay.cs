namespace NationalInstruments.Config.NetworkConfig
{
    /// <summary>
    /// Method for displaying a warning containing a message. Such messages
    /// should generally only be displayed during design time (i.e., on the
    /// design-time user interface). By implementing this interface, a control
    /// can be given the ability to display warnings. The controls will attempt
    /// to use an ancestor implementing this interface.
    /// </summary>
    internal interface IWarningDisplay
    {
        /// <summary>
        /// The message is shown as given and is not formatted further.
        /// </summary>
        void DisplayWarningMessage(string message);
    }
}
