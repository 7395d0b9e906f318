/*
 * Lists the modes whose bits are all set in the adapter's SupportedAdapterModes mask. The
 * constructor builds the list at once, and BeginChoiceUpdate refreshes just that attribute in the
 * background before rebuilding and announcing Choices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using NationalInstruments.Config.Constants;

namespace NationalInstruments.Config.NetworkConfig.Models
{
    /// <summary>
    /// The modes an adapter supports, as the adapter mode combo box lists them.
    /// </summary>
    public class AdapterModeChoiceModel : IGetChoicesAsync, INotifyPropertyChanged
    {
        private readonly NetworkAdapterSource _owner;

        public AdapterModeChoiceModel(NetworkAdapterSource owner)
        {
            _owner = owner;
            Rebuild();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IList<AdapterMode> Choices { get; private set; }

        public void BeginChoiceUpdate()
        {
            // The callback rebuilds the list and raises the change whether or not success is
            // reported.
            _owner.Item.PopulateOrRefreshPropertiesOnBackground(_owner.Bag, new[] { NetworkAttribute.SupportedAdapterModes }, success =>
            {
                Rebuild();
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Choices"));
            });
        }

        private void Rebuild()
        {
            uint supported = (uint)_owner.Bag.GetPropertyOrDefault(NetworkAttribute.SupportedAdapterModes, 0u);
            // A mode qualifies only if every one of its bits is in the mask: with a mask of 3, a
            // mode worth 2 is listed and one worth 4 is not. None is left out explicitly.
            Choices = Enum.GetValues(typeof(AdapterMode)).Cast<AdapterMode>()
                .Where(mode => mode != AdapterMode.None && (supported & (uint)mode) == (uint)mode)
                .ToList();
        }
    }
}
