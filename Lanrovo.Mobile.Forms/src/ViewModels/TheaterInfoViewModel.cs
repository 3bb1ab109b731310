/*
 * A view model for one theater's detail panel. It derives the address lines, the distance caption,
 * and the email, phone and image flags from the one `_theater` field that all its properties read.
 * It also exposes commands to compose an email, dial the phone, toggle the favorite, expand the
 * panel, pick another theater in a modal, and record a theater page view. The constructor sets
 * every command and `IsFavorite` directly. The image list is filled by a callback queued to the
 * main thread, so it may still be the empty starting collection when the constructor returns.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Iterable;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Essentials;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TheaterInfoViewModel : TalvabexViewModel
    {
        /// <summary>
        /// May be null; the page-view handler checks it before every call.
        /// </summary>
        private readonly IIterable _iterable;
        #region Alerts
        private const string UnableToSendEmailTitle = "Can't send email";
        private const string EmailNotSupported = "Could not find an email client or account on this device. Please add an email account to your device's default e-mail application.";

        private const string UnableToDialPhoneTitle = "Can't Dial Phone";
        private const string PhoneNumberInvalid = "Phone number is empty or invalid.";
        private const string PhoneDialingNotSupported = "Automatic phone dialing is not supported on this device.";

        #endregion

        #region Backing Field Member Variables
        private BasicTheater _theater;
        private bool _isFavorite;
        private bool _isExpanded;
        private ObservableCollection<TheaterImage> _theaterImages = new ObservableCollection<TheaterImage>();
        #endregion

        #region Constructor
        public TheaterInfoViewModel(ILifetimeScope scope, BasicTheater theater, IIterable iterable)
            : base(scope)
        {
            // `IsBusy` brackets the setup and is cleared again before the constructor returns.
            IsBusy = true;
            _theater = theater;
            _iterable = iterable;

            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Assigning null and then a new collection runs the `TheaterImages` setter twice,
                // so bindings and `HasImages` are notified for each value.
                this.TheaterImages = null;
                this.TheaterImages = new ObservableCollection<TheaterImage>(_theater.TheaterImages);
                MakeThreadSafe(this.TheaterImages);
            });

            // Read once here; afterwards only a successful `ToggleFavoriteHandler` changes it.
            IsFavorite = Account.Instance.IsFavorite(Theater);

            ChangeTheaterCommand = SetupAsyncCommand(ChangeTheater);
            ToggleFavoriteCommand = SetupCommand(ToggleFavoriteHandler);
            ToggleExpandedViewCommand = SetupCommand(ToggleExpandedViewHandler);
            SendEmailCommand = SetupCommand(SendEmailHandler);
            DialPhoneCommand = SetupCommand(DialPhoneHandler);
            IterableTrackEventCommand = SetupAsyncCommand(IterableTrackEventHandler);
            IsInitialized = true;
            IsBusy = false;
        }
        #endregion

        #region Commands

        public ICommand ChangeTheaterCommand { get; }

        private async Task ChangeTheater()
        {
            await this.NavigateModal<TheatersViewModel>();
        }
        #endregion

        #region Bindable Properties

        public BasicTheater Theater
        {
            get => _theater;
            private set
            {
                _theater = value;
                // Every derived property below reads `_theater`, so all properties are announced
                // as changed rather than each one by name.
                RaiseAllPropertiesChanged();
            }
        }

        public bool IsFavorite
        {
            get => _isFavorite;
            private set => SetProperty(ref _isFavorite, value);
        }

        /// <summary>
        /// Compares by `Id`, not by reference, and is false when either theater is null.
        /// </summary>
        public bool IsSelected => MobileApp.Instance.SelectedTheater != null && _theater != null && MobileApp.Instance.SelectedTheater.Id == _theater.Id;

        public string TheaterName => _theater?.Name;

        public string FullAddress
        {
            get
            {
                if (_theater == null)
                {
                    return string.Empty;
                }

                // Puts the two parts together, e.g. "12 Main St, Springfield, IL 62701"; when
                // `AddressLine2` is present, the street part already holds a line break.
                return StreetAddress + ", " + CityStateZip;
            }
        }

        public string StreetAddress
        {
            get
            {
                if (_theater == null)
                {
                    return string.Empty;
                }

                return string.IsNullOrEmpty(_theater.AddressLine2) ? _theater.AddressLine1 : _theater.AddressLine1 + System.Environment.NewLine + _theater.AddressLine2;
            }
        }

        public string CityStateZip
        {
            get
            {
                if (_theater == null)
                {
                    return string.Empty;
                }

                // Joins the parts as "City, ST Zip", e.g. "Springfield, IL 62701".
                return _theater.City + ", " + _theater.StateAbbreviation + " " + _theater.ZipCode;
            }
        }

        public string DistanceCaption
        {
            get
            {
                if (_theater == null)
                {
                    return string.Empty;
                }
                // The formatting of the distance from the theater's coordinates is left to the app
                // object.
                return MobileApp.Instance.DistanceString(_theater.Latitude, _theater.Longitude);
            }
        }

        /// <summary>
        /// A null, empty or whitespace-only email counts as no email; `HasPhone` uses the same
        /// rule.
        /// </summary>
        public bool HasEmail => !string.IsNullOrWhiteSpace(_theater?.Email);

        public bool HasPhone => !string.IsNullOrWhiteSpace(_theater?.Phone);

        public ObservableCollection<TheaterImage> TheaterImages
        {
            get => _theaterImages;
            set
            {
                SetProperty(ref _theaterImages, value);
                // `HasImages` is derived from the collection, so it is raised by hand whenever the
                // collection is replaced.
                RaisePropertyChanged(nameof(HasImages));
            }
        }

        /// <summary>
        /// False both when the collection is null and when it is empty.
        /// </summary>
        public bool HasImages => _theaterImages?.Any() == true;

        public bool IsExpanded
        {
            get => _isExpanded;
            set => SetProperty(ref _isExpanded, value);
        }

        #endregion

        #region Commands

        public ICommand ToggleExpandedViewCommand { get; }

        private void ToggleExpandedViewHandler()
        {
            IsExpanded = !IsExpanded;
        }

        public ICommand ToggleFavoriteCommand { get; }

        /// <summary>
        /// Exceptions cannot reach the caller of an `async void` method, so they are all handled
        /// here.
        /// </summary>
        private async void ToggleFavoriteHandler()
        {
            try
            {
                await Account.Instance.ToggleFavoriteAsync(_theater);
                // The flag flips only after the awaited toggle completes; if it throws,
                // `IsFavorite` keeps its old value.
                IsFavorite = !IsFavorite;
                // now let the UI know favorite theaters message may need to show/hide
                RaisePropertyChanged(nameof(ToggleFavoriteHandler));
            }
            catch (Exception ex)
            {
                HandleException(ex, "Toggle favorite theatre");
            }
        }

        #region Analytics
        public void TrackTheaterInfoExpanded()
        {
            try
            {
                // Holds a single entry keyed by the action, e.g. "Theater 42"; a null `Theater`
                // throws here, and the catch below swallows it.
                var measureData = new System.Collections.Generic.Dictionary<string, string>
                {
                    {
                        AnalyticsActions.TheaterInfoExpanded, "Theater " + Theater.Id.ToString()
                    }
                };

                Analytics.MeasureEvent(AnalyticsCategory.Theater, measureData);
            }
            catch
            {
                // we could be calling this very early in the launch, and may not have values we need. just swallow exceptions
            }
        }
        #endregion

        #region Methods

        public ICommand IterableTrackEventCommand { get; }
        private async Task IterableTrackEventHandler()
        {
            try
            {
                //record theater page view for customer journey 
                if (_iterable != null)
                {
                    // The page view is sent only when an `IIterable` was supplied; its failures
                    // are logged and never shown to the user.
                    await _iterable.TrackTheaterPageViewedEventAsync(_theater);
                }
            }
            catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
            }
        }
        #endregion

        #region Commands

        public ICommand SendEmailCommand { get; }

        private async void SendEmailHandler()
        {
            try
            {
                IsBusy = true;

                // The message has a single recipient, the theater's email.
                var message = new EmailMessage
                {
                    To = { _theater.Email }
                };
                await Email.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException)
            {
                // Thrown when the device has no email client or account; the user gets the fixed
                // alert text.
                ShowAlert(UnableToSendEmailTitle, EmailNotSupported);
            }
            catch (Exception e)
            {
                HandleException(e, UnableToSendEmailTitle, false);
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion

        public ICommand DialPhoneCommand { get; }

        /// <summary>
        /// Synchronous, so `IsBusy` is set only while `PhoneDialer.Open` runs.
        /// </summary>
        private void DialPhoneHandler()
        {
            try
            {
                IsBusy = true;

                PhoneDialer.Open(_theater.Phone);
            }
            catch (ArgumentNullException)
            {
                // Raised for a missing phone number and shown as the "empty or invalid" alert.
                ShowAlert(UnableToDialPhoneTitle, PhoneNumberInvalid);
            }
            catch (FeatureNotSupportedException)
            {
                ShowAlert(UnableToDialPhoneTitle, PhoneDialingNotSupported);
            }
            catch (Exception e)
            {
                HandleException(e, UnableToDialPhoneTitle, false);
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion
    }
}
