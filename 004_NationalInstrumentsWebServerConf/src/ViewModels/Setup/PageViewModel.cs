/*
 * Base for setup-wizard pages, holding the flags that decide whether a page is shown, can be
 * passed and may advance, plus the last validation error. Subclasses report validation through
 * SetValidationResult, which ties the error text to CanMoveNext, and can react to enabling through
 * OnIsEnabledChanged.
 */
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    public abstract class PageViewModel : ViewModel, IPageViewModel
    {
        private bool _canMoveNext;
        private bool _canNavigate;
        /// <summary>
        /// Pages start disabled, while _visible starts true, so enabling alone makes a page visible
        /// unless a subclass hid it.
        /// </summary>
        private bool _enabled;
        private bool _visible;
        private string _error;


        protected PageViewModel(string name)
        {
            Name = name;
            _canMoveNext = true;
            _visible = true;
        }


        public bool CanMoveNext
        {
            get { return _canMoveNext; }
            protected set
            {
                if (_canMoveNext != value)
                {
                    _canMoveNext = value;
                    OnPropertyChanged(nameof(CanMoveNext));
                }
            }
        }

        public bool CanNavigatePast
        {
            get { return _canNavigate; }
            protected set
            {
                if (_canNavigate != value)
                {
                    _canNavigate = value;
                    OnPropertyChanged(nameof(CanNavigatePast));
                }
            }
        }

        public bool IsEnabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    OnPropertyChanged(nameof(IsEnabled));
                    OnIsEnabledChanged();

                    // When _visible is false, IsVisible is false whether or not the page is
                    // enabled, so only this case needs the extra notification.
                    if (_visible)
                        OnPropertyChanged(nameof(IsVisible));
                }
            }
        }

        public bool IsVisible
        {
            get { return _enabled && _visible; }
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    OnPropertyChanged(nameof(IsVisible));
                }
            }
        }


        public string Name { get; }


        public string ValidationError
        {
            get { return _error; }
            private set
            {
                if (_error != value)
                {
                    _error = value;
                    OnPropertyChanged(nameof(ValidationError));
                }
            }
        }


        public virtual void Activating()
        {
            // The default page has nothing to check and can always be passed.
            CanNavigatePast = true;
        }

        public virtual Task FinishingAsync()
        {
            return Task.CompletedTask;
        }

        public virtual void ValidateNext() { }


        protected virtual void OnIsEnabledChanged() { }

        protected void SetValidationResult(string error)
        {
            ValidationError = error;
            // A null or empty error allows moving on; any text blocks it until a subclass sets
            // CanMoveNext again.
            CanMoveNext = string.IsNullOrEmpty(error);
        }
    }
}
