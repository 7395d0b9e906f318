using System;

namespace NationalInstruments.Config.NetworkConfig.Models
{
    /// <summary>
    /// The status line of the page (StatusTemplate): a message with up to two commands.
    /// </summary>
    public class NetworkStatusModel
    {
        public NetworkStatusModel(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }

        public string PrimaryCommandCaption { get; private set; }

        public Action PrimaryCommand { get; private set; }

        public string SecondaryCommandCaption { get; private set; }

        public Action SecondaryCommand { get; private set; }
    }
}
