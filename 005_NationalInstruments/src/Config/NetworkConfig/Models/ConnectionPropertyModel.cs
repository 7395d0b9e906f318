using System;

using NationalInstruments.Config.Constants;
using NationalInstruments.Internal.MAX.ObjectModel;
using NationalInstruments.Internal.SystemApi;

namespace NationalInstruments.Config.NetworkConfig.Models
{
    /// <summary>
    /// The PropertyModel that tracks the connection status of the Selected Network of the network settings control
    /// </summary>
    public class ConnectionPropertyModel : SingleValuePropertyModel, IHaveChoiceOptions
    {
        private NetworkAdapterSource _owner;
        private ChoiceOptionList _choiceOptions;

        /// <summary>
        /// The PropertyModel that tracks the connection status of the Selected Network of the network settings control
        /// </summary>
        /// <param name="bag">Property bag containing the properties of the Selected Network</param>
        /// <param name="owner">The network adapter source associated with this wireless network connection</param>
        public ConnectionPropertyModel(PropertyBag bag, NetworkAdapterSource owner) : base(bag, NetworkAttribute.WlanConnectionStatus)
        {
            _owner = owner;
        }

        /// <summary>
        /// Returns the connection status Choice if valid and populates the "{0}" with the SSID if needed (Connected to "network name") --
        /// Setting not supported
        /// </summary>
        public override object Value
        {
            get
            {
                object value = base.Value;
                if (value != null)
                {
                    uint statusValue = (uint)value;
                    // Raw status 1 while the connected adapter is in TCP/IP access-point mode is
                    // remapped to 101 so a separate choice caption describes access-point mode.
                    if ((statusValue == (uint)WlanConnectionStatus.Connected) && (_owner.WlanNetworks.ConnectedNetworkAdapterMode == AdapterMode.TcpIpAccessPoint))
                        statusValue = 101u;

                    // ChoiceOptions must be assigned before Value is read, or this throws a
                    // NullReferenceException.
                    ChoiceOption option = ChoiceOptions.FindOptionForValue(statusValue);
                    if (option != null)
                    {
                        // Captions holding "{0}" are filled with the connected network's SSID,
                        // which requires ConnectedNetwork to be non-null.
                        if (option.Caption.Contains("{0}"))
                            return string.Format(option.Caption, _owner.WlanNetworks.ConnectedNetwork.SSID);
                        else
                            return option.Caption;
                    }
                }

                // When there is no matching option, or the value is null, the raw stored value is
                // returned unchanged.
                return value;
            }
            set
            {
                // Connection status is read-only; any assignment, including from a binding,
                // throws.
                throw new System.InvalidOperationException("The connection status cannot be set by the user.");
            }
        }

        /// <summary>
        /// A list of the choices of connection status of the selected network in the network settings control
        /// </summary>
        public ChoiceOptionList ChoiceOptions
        {
            get
            {
                return _choiceOptions;
            }
            set
            {
                _choiceOptions = value;
            }
        }

        /// <summary>
        /// Raises the Value property changed to refresh the connection status string of the connected network (Connected to "network name")
        /// </summary>
        internal void UpdateConnectedSsid()
        {
            // The SSID is read only inside the Value getter, so raising Value's change makes
            // bindings re-read the caption with the new network name.
            this.OnPropertyChanged("Value");
        }
    }
}
