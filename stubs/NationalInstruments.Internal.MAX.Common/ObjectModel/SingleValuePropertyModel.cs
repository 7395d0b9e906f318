// Stand-in for the configuration-explorer host: the model of one property of a bag, as a row binds it.
using System;
using System.ComponentModel;
using NationalInstruments.Internal.SystemApi;

namespace NationalInstruments.Internal.MAX.ObjectModel
{
    public class SingleValuePropertyModel : INotifyPropertyChanged, IUpdatable
    {
        private readonly PropertyBag _bag;
        private readonly AttributeTag _tag;
        private bool _isDirty;

        public SingleValuePropertyModel(PropertyBag bag, AttributeTag tag)
        {
            _bag = bag;
            _tag = tag;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<IsDirtyChangedEventArgs> IsDirtyChanged;

        public virtual object Value
        {
            get { return _bag.GetPropertyOrDefault(_tag, null); }
            set
            {
                _bag.SetProperty(_tag, value, true);
                IsDirty = true;
                OnPropertyChanged("Value");
            }
        }

        public bool IsDirty
        {
            get { return _isDirty; }
            private set
            {
                if (value == _isDirty)
                    return;
                _isDirty = value;
                IsDirtyChanged?.Invoke(this, new IsDirtyChangedEventArgs(value));
            }
        }

        public void Update()
        {
            OnPropertyChanged("Value");
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
