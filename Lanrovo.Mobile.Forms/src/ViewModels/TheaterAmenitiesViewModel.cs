/*
 * Backs a theater amenities screen. Prepare turns the theater JSON passed as a navigation
 * parameter into Theater and TheaterViewModel, and the address and distance properties format that
 * theater. LoadAmenities fetches amenities for the id given to the constructor and fills the
 * thread-safe Amenities collection. Around that request it sets the busy, try-again and visibility
 * flags. The theater passed to LoadAmenities supplies only the external URL for two amenity names.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TheaterAmenitiesViewModel : TalvabexViewModel<TheaterAmenitiesViewModel.Parameters>
    {
        #region >--------- PRIVATE FIELDS

        /// <summary>
        /// LoadAmenities compares amenity names to these with exact, case-sensitive equality, and
        /// only matching amenities receive the theater's external URL.
        /// </summary>
        private const string EXPANDED_MENU = "Expanded Menu";
        private const string BAR_ALCOHOL = "Bar / Alcohol";

        private bool _showAmenities;
        /// <summary>
        /// LoadAmenities queries with this id, not with the id of the theater it is given.
        /// </summary>
        private int _theaterId;
        #endregion

        #region >------------ EVENTS

        public event EventHandler CallsNotSupported;

        #endregion

        #region >--------- CONSTRUCTORS

        public TheaterAmenitiesViewModel(Autofac.ILifetimeScope scope, int theaterId, System.Windows.Input.ICommand tryAgainCommand)
            : base(scope)
        {
            _theaterId = theaterId;
            this.TryAgainCommand = tryAgainCommand;
            this.TryAgainHelpText = "Unable to download theatre amenities";
            this.PlacePhoneCallCommand = SetupCommand<Theater>(PlacePhoneCallHandler);
            this.LaunchExternalMapCommand = SetupAsyncCommand<Theater>(LaunchExternalMapHandler);

            this.Amenities = new ObservableCollection<TheaterAmenityViewModel>();
            this.MakeThreadSafe(this.Amenities);
        }
        public override void Prepare(Parameters parameters)
        {
            // A null or empty string leaves Theater and TheaterViewModel null, so the formatting
            // properties return empty strings.
            if (!string.IsNullOrEmpty(parameters.SerializedTheater))
            {
                this.Theater = JsonConvert.DeserializeObject<Theater>(parameters.SerializedTheater);
                TheaterViewModel = TheaterViewModel.FromBasicTheater(this.Scope, this.Theater);
            }
        }

        #endregion

        #region >---------- PUBLIC PROPERTIES

        public bool ShowAmenities
        {
            get { return _showAmenities; }
            set { SetProperty(ref _showAmenities, value); }
        }

        public Theater Theater { get; private set; }

        public TheaterViewModel TheaterViewModel { get; private set; }

        public ObservableCollection<TheaterAmenityViewModel> Amenities { get; }

        public string TheaterAddressFormatted
        {
            get
            {
                if (this.Theater == null)
                {
                    return String.Empty;
                }

                // Example: "12 Main St", an empty AddressLine2, "Austin", "TX" and "78701" give
                // "12 Main St" and then "Austin, TX 78701" on a second line. A non-empty
                // AddressLine2 becomes a middle line.
                string addressString = this.Theater.AddressLine1;

                if (!String.IsNullOrEmpty(this.Theater.AddressLine2))
                {
                    addressString += Environment.NewLine + this.Theater.AddressLine2;
                }

                return $"{addressString}{Environment.NewLine}{this.Theater.City}, {this.Theater.StateAbbreviation} {this.Theater.ZipCode}";
            }
        }

        public string TheaterDistanceFormatted
        {
            get
            {
                if (this.Theater != null)
                {
                    return MobileApp.Instance.DistanceString(this.Theater.Distance);
                }
                return String.Empty;
            }
        }

        #endregion

        #region >---------- METHODS

        public async Task LoadAmenities(BasicTheater theater)
        {
            // Resetting the flags before the request hides the stale list and any earlier
            // try-again prompt while loading runs.
            ShowAmenities = false;
            this.IsBusy = true;
            this.ShowTryAgain = false;
            string externalUrl = string.Empty;

            TheaterClient client = new TheaterClient();

            try
            {
                // Clearing first stops reloads from duplicating entries. If the request then
                // fails, the list stays empty.
                this.Amenities.Clear();

                var model = await client.AmenitiesAsync(_theaterId);

                foreach (var amenity in model.Data.Amenities)
                {
                    // The value is reassigned on each pass, so a non-matching amenity gets an
                    // empty string rather than the previous URL. The theater argument is only read
                    // when a name matches.
                    externalUrl = (amenity.Name == EXPANDED_MENU || amenity.Name == BAR_ALCOHOL) ? theater.TheaterAmenityExternalUrl : string.Empty;

                    this.Amenities.Add(new TheaterAmenityViewModel(
                        this.Scope,
                        amenity, externalUrl));
                }

                this.IsInitialized = true;
                // The list is shown only when at least one amenity came back. An empty response
                // hides it without offering a retry.
                this.ShowAmenities = this.Amenities.Count > 0;
            }
            catch (AppVersionNotSupportedException)
            {
                // This exception goes back to the caller instead of turning into the try-again
                // prompt.
                throw;
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                this.ShowTryAgain = true;
            }
            finally
            {
                // Busy is cleared on success, on a handled failure and on the rethrow.
                this.IsBusy = false;
            }
        }

        #endregion

        #region >--------- COMMANDS

        public System.Windows.Input.ICommand PlacePhoneCallCommand { get; protected set; }

        protected void PlacePhoneCallHandler(Theater theater)
        {
        }

        private void OnCallNotSupported(object sender, EventArgs e)
        {
            this.CallsNotSupported?.Invoke(sender, e);
        }

        #endregion

        public System.Windows.Input.ICommand LaunchExternalMapCommand { get; protected set; }

        /// <summary>
        /// The theater is the command parameter, and its name and coordinates are passed on to the
        /// external map.
        /// </summary>
        protected async Task LaunchExternalMapHandler(Theater theater)
        {
            await OpenExternalMap(theater.Name, theater.Latitude, theater.Longitude);
        }

        #region >--------- SUBCLASSES

        /// <summary>
        /// Carries the theater as a JSON string, which Prepare deserializes.
        /// </summary>
        public class Parameters
        {
            public string SerializedTheater { get; set; }
        }

        #endregion
    }
}
