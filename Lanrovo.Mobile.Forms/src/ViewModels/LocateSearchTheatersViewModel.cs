/*
 * Finds theatres near a GPS position or a ZIP code, builds a list of theatre item view models and
 * decides whether the search panel, the result list or the try-again state is visible. Each search
 * reads and writes location state on the MobileApp singleton, so Initialize can replay the last
 * geo or ZIP search. The search commands and both LoadNearby overloads share one helper that
 * awaits the client call and updates the title, the message and visibility. Results are announced
 * through the LocationUpdated event and messenger messages. The favourite-toggle subscription made
 * in the constructor is removed in Stop.
 */
using Autofac;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Messages;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Utilities;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class LocateSearchTheatersViewModel : TalvabexViewModel
    {
        public event EventHandler<LocationUpdatedEventArgs> LocationUpdated;

        /// <summary>
        /// True only when the last search left the list empty and a not-found message is set;
        /// NearbyTheaters does not notify for it, so the helper raises it by hand.
        /// </summary>
        public bool ShowMessage => NearbyTheaters.Count == 0 && !string.IsNullOrEmpty(MessageText);

        [ObservableProperty]
        private TheaterItemNavigationMode _theaterItemNavigationMode;

        [ObservableProperty]
        private bool _showTheaterDetails;

        [ObservableProperty]
        private int _maxResults;

        [ObservableProperty]
        private bool _searchVisible;

        [ObservableProperty]
        private bool _theaterListVisible;

        [ObservableProperty]
        private string _searchSectionTitleText;

        [ObservableProperty]
        private string _sectionTitleText;

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(ShowMessage))]
        private string _messageText;

        [ObservableProperty]
        private LocateSearchTheaterMode _searchTheaterMode;

        [ObservableProperty]
        private ObservableCollection<TheaterItemViewModel> _nearbyTheaters;

        [ObservableProperty]
        private string _zipCode;

        /// <summary>
        /// Sent with every LocationUpdatedMessage; null when the caller gave none.
        /// </summary>
        private Type _callingContextType;

        /// <summary>
        /// MaxResults caps both the count asked of the server and the rows kept, so the default of
        /// 5 gives at most five rows.
        /// </summary>
        public LocateSearchTheatersViewModel(ILifetimeScope scope,
                                             int maxResults = 5,
                                             LocateSearchTheaterMode searchTheaterMode = LocateSearchTheaterMode.SearchNearByTheaters,
                                             Type callingContextType = null)
            : base(scope)
        {
            SearchTheaterMode = searchTheaterMode;
            MaxResults = maxResults;
            SearchSectionTitleText = "";
            NearbyTheaters = new ObservableCollection<TheaterItemViewModel>();
            MakeThreadSafe(NearbyTheaters);

            // Stop must remove this handler, or the Account singleton keeps this view model alive
            // and keeps calling it.
            Account.Instance.FavoriteTheaterToggled += OnFavoriteTheaterToggled;
            _callingContextType = callingContextType;

            TryAgainHeaderText = "Unable to download theatres";
            TryAgainHelpText = "Make sure you have a valid connection. Pull to refresh or tap Try Again";
        }

        /// <summary>
        /// A failed search switches to the try-again state only when a command has been set here.
        /// </summary>
        public void SetTryAgainCommand(ICommand tryAgainCommand)
        {
            TryAgainCommand = tryAgainCommand;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // The list shows only after an earlier search with no try-again state up; the search
            // panel shows when neither the list nor try-again does.
            TheaterListVisible = MobileApp.Instance.HasSearchedLocation && !ShowTryAgain;

            SearchVisible = !TheaterListVisible && !ShowTryAgain;

            switch (SearchTheaterMode)
            {
                case LocateSearchTheaterMode.SearchOnly:
                    {
                        SearchSectionTitleText = "Find Showtimes Near You";
                        ShowTheaterDetails = false;
                        break;
                    }
                case LocateSearchTheaterMode.SearchNearByTheaters:
                    {
                        TheaterItemNavigationMode = TheaterItemNavigationMode.New;
                        SearchSectionTitleText = "Find Theatres Near You";
                        ShowTheaterDetails = false;
                        // Replays the last search in this order: a GPS fix in geo mode, then a
                        // stored location in geo mode, then a stored ZIP in ZIP mode; if none
                        // match, nothing is loaded.
                        if (TheaterListVisible)
                        {
                            if (MobileApp.Instance.HasGpsLocation && MobileApp.Instance.LastSearchedMode == MobileApp.LastSearchMode.GeoLocation)
                            {
                                await LoadNearby(MobileApp.Instance.GpsLatitude.Value, MobileApp.Instance.GpsLongitude.Value, "You");
                            }
                            else if (MobileApp.Instance.HasLocation && MobileApp.Instance.LastSearchedMode == MobileApp.LastSearchMode.GeoLocation)
                            {
                                // With a selected theatre the title names that theatre's ZIP;
                                // otherwise it reads "Theatres Near You".
                                string nearbyValue = MobileApp.Instance.SelectedTheater != null ? MobileApp.Instance.SelectedTheater.ZipCode : "You";
                                await LoadNearby(MobileApp.Instance.Latitude.Value, MobileApp.Instance.Longitude.Value, nearbyValue);
                            }
                            else if (!string.IsNullOrEmpty(MobileApp.Instance.LastSearchedZipCode) && MobileApp.Instance.LastSearchedMode == MobileApp.LastSearchMode.ZipCode)
                            {
                                await LoadNearby(MobileApp.Instance.LastSearchedZipCode);
                            }
                        }
                        break;
                    }
            }
        }

        public override void Stop()
        {
            base.Stop();
            Account.Instance.FavoriteTheaterToggled -= OnFavoriteTheaterToggled;
        }

        /// <summary>
        /// Runs a geo search with the given radius (default 50) and MaxResults, then records the
        /// point and geo mode on MobileApp so Initialize can replay it.
        /// </summary>
        public async Task LoadNearby(float latitude, float longitude, string nearbyValue, int radius = 50)
        {
            try
            {
                // The task is created here but awaited inside the helper, so the helper's
                // try/catch also covers a call that fails.
                Task<BaseResponse<TheaterSearchResults>> getTheaters = new TheaterClient().SearchByGeoCoordinatesAsync(   latitude, 
                                                                                                                        longitude, 
                                                                                                                        radius, 
                                                                                                                        MaxResults);

                await LoadNearbyTheatersHelperAsync(getTheaters, "Theatres Near " + nearbyValue, "No theatres found near you");
                // The helper catches search failures itself, so these lines also run after a
                // failed search; the catch below only sees errors thrown outside the helper, which
                // it logs and drops.
                MobileApp.Instance.SetSelectionLocation(latitude, longitude);
                MobileApp.Instance.LastSearchedMode = MobileApp.LastSearchMode.GeoLocation;
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Same flow as the geo overload but by ZIP text, storing the ZIP and ZIP mode for replay.
        /// </summary>
        public async Task LoadNearby(string zipCode, int radius = 50)
        {
            try
            {
                Task<BaseResponse<TheaterSearchResults>> getTheaters = new TheaterClient().SearchByCityStateZipAsync(zipCode, radius, MaxResults);

                await LoadNearbyTheatersHelperAsync(getTheaters, "Theatres Near " + zipCode, "No theatres found near " + zipCode);
                MobileApp.Instance.LastSearchedZipCode = zipCode;
                MobileApp.Instance.LastSearchedMode = MobileApp.LastSearchMode.ZipCode;
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Sets busy and clears try-again, awaits the search, replaces the list, then sets the
        /// title, the message and visibility; on failure it hides both panels and shows try-again
        /// if a command exists. It never rethrows.
        /// </summary>
        private async Task LoadNearbyTheatersHelperAsync(Task<BaseResponse<TheaterSearchResults>> getTheaters, string sectionTitleText, string messageText)
        {
            IsBusy = true;
            ShowTryAgain = false;

            try
            {
                BaseResponse<TheaterSearchResults> theaterList = await getTheaters;
                // When Theaters is null the earlier list stays, though the title, the message and
                // visibility still change.
                if (theaterList.Data.Theaters != null)
                {
                    // Take(MaxResults) trims the rows even if the server returned more; each row
                    // gets the current details flag, navigation mode and modal setting.
                    var theaters = theaterList.Data.Theaters.Take(MaxResults).Select(theater =>
                    {
                        return new TheaterItemViewModel(Scope, theater, ShowTheaterDetails, TheaterItemNavigationMode) { InModalNavigation = InModalNavigation };
                    });

                    // A new collection replaces the old one, so it goes through MakeThreadSafe
                    // again, as the constructor's collection did.
                    NearbyTheaters = new ObservableCollection<TheaterItemViewModel>(theaters);
                    MakeThreadSafe(NearbyTheaters);
                }
                // Clearing first makes the generated setter see a change and notify, even when the
                // new title equals the old one.
                SectionTitleText = string.Empty;
                SectionTitleText = sectionTitleText;
                TheaterListVisible = true;
                SearchVisible = false;
                MessageText = messageText;
                // The MessageText setter raises ShowMessage only when the text changes, and a new
                // list never raises it, so a repeat search needs this explicit call.
                RaisePropertyChanged(nameof(ShowMessage));

            }
            catch (Exception)
            {
                if (TryAgainCommand != null)
                {
                    ShowTryAgain = true;
                    IsBusy = false; // We need to stop the refreshing indicator.
                }
                TheaterListVisible = false;
                SearchVisible = false;
            }
            finally
            {
                IsBusy = false;
                // Raised again so the view re-reads the list state even when the value did not
                // change.
                RaisePropertyChanged(nameof(TheaterListVisible));
            }
        }

        /// <summary>
        /// Sets busy around opening the system settings; a failure goes to HandleException with a
        /// fixed message.
        /// </summary>
        [RelayCommand]
        private void OpenSettings()
        {
            try
            {
                IsBusy = true;
                AppInfo.ShowSettingsUI();
            }
            catch (Exception ex)
            {
                HandleException(ex, "Can't open settings");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Reads the device location and, when one comes back, stores it as the GPS location, runs
        /// a geo search and announces the update only if theatres were found; a null location
        /// changes nothing.
        /// </summary>
        [RelayCommand]
        private async Task RequestLocation()
        {
            try
            {
                IsBusy = true;

                var locationServices = new LocationServices(Scope);

                var location = await locationServices.GetDeviceLocation();
                if (location != null)
                {
                    MobileApp.Instance.SetGpsLocation((float)location.Latitude, (float)location.Longitude);
                    MobileApp.Instance.LastSearchedMode = MobileApp.LastSearchMode.GeoLocation;
                    await LoadNearby((float)location.Latitude, (float)location.Longitude, "You");

                    if (NearbyTheaters.Count > 0)
                    {
                        TheaterListVisible = true;

                        // SearchOnly raises LocationUpdated and then sends the message; other
                        // modes send only LocationUpdatedMessage.
                        if (SearchTheaterMode == LocateSearchTheaterMode.SearchOnly)
                        {
                            InvokeLocationUpdated((float)location.Latitude, (float)location.Longitude);
                        }
                        else
                        {
                            SendMessageForLocationUpdated();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
        /// <summary>
        /// LoadNearby also stores the ZIP and mode; here they are stored again only when results
        /// came back, after which SearchOnly hides its own list and passes the ZIP on, while other
        /// modes show the list.
        /// </summary>
        [RelayCommand]
        private async Task SearchByZipCode(string zipCode)
        {
            await LoadNearby(zipCode);
            if (NearbyTheaters.Count > 0)
            {
                MobileApp.Instance.LastSearchedZipCode = zipCode;
                MobileApp.Instance.LastSearchedMode = MobileApp.LastSearchMode.ZipCode;

                if (SearchTheaterMode == LocateSearchTheaterMode.SearchOnly)
                {
                    TheaterListVisible = false;
                    InvokeLocationUpdated(zipCode);
                }
                else
                {
                    TheaterListVisible = true;
                }
            }
        }

        private async Task HandleNotSupportedOnDevice()
        {
            await Application.Current.MainPage.DisplayAlert(string.Empty, "We were unable to determine your location. Please search by ZIP code.", "Ok");
        }

        private async Task HandlePermissionsNotEnabledOnDevice()
        {
            // DisplayAlert returns true when "Update Settings" is tapped, which then opens the
            // settings through OpenSettings.
            bool ok = await Application.Current.MainPage.DisplayAlert(string.Empty, "Access to your location is currently disabled. Please update your settings, and turn on Location Services.", "Update Settings", "Cancel");

            if (ok)
            {
                OpenSettings();
            }
        }

        /// <summary>
        /// Raises LocationUpdated with ZIP details only when it has subscribers, but sends
        /// ZipCodeUpdatedMessage in every case, not LocationUpdatedMessage.
        /// </summary>
        private void InvokeLocationUpdated(string zipCode)
        {
            if (LocationUpdated != null)
            {
                LocationUpdatedEventArgs args = new LocationUpdatedEventArgs();
                args.ZipCode = zipCode;
                args.DetailsMode = MovieDetailMode.ZipCode;
                LocationUpdated(this, args);
            }
            WeakReferenceMessenger.Default.Send(new ZipCodeUpdatedMessage(zipCode));
        }

        /// <summary>
        /// The event carries the coordinates with GeoCoordinates mode, and LocationUpdatedMessage
        /// is then sent with the calling context type.
        /// </summary>
        private void InvokeLocationUpdated(float lat, float lon)
        {
            if (LocationUpdated != null)
            {
                LocationUpdatedEventArgs args = new LocationUpdatedEventArgs();
                args.Latitude = lat;
                args.Longitude = lon;
                args.DetailsMode = MovieDetailMode.GeoCoordinates;
                LocationUpdated(this, args);
            }
            SendMessageForLocationUpdated();
        }

        public void SendMessageForLocationUpdated()
        {
            WeakReferenceMessenger.Default.Send(new LocationUpdatedMessage(_callingContextType));
        }

        /// <summary>
        /// Looks up the row with the toggled theatre's id and asks it to refresh IsFavorite, unless
        /// it is the row that raised the toggle. In that case it also makes the theatre's ZIP the
        /// last search, in ZIP mode.
        /// </summary>
        private void OnFavoriteTheaterToggled(object sender, FavoriteTheaterToggledArgs e)
        {
            var item = NearbyTheaters.Where(x => x.Theater.Id == e.Theater.Id).FirstOrDefault();

            if (item != null && item != e.Sender)
            {
                item.RaisePropertyChanged(nameof(item.IsFavorite));

                MobileApp.Instance.LastSearchedZipCode = item.Theater.ZipCode;
                MobileApp.Instance.LastSearchedMode = MobileApp.LastSearchMode.ZipCode;
            }
        }
    }
}
