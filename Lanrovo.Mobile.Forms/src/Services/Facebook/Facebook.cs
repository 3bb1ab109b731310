/*
 * Reports app activation, movie views and completed ticket or concession purchases to the Facebook
 * Graph activities endpoint. Each public method checks, in order, the settings switch, the privacy
 * manager's tracking check and then its own input for null, and returns false at the first check
 * that fails. It then reads advertising info and builds a request from the shared identity fields,
 * one event-specific custom event and the positional device info list. The request is posted
 * through a new FacebookServiceClient. Failures in that step are logged and give false, and true
 * comes only from the response's Success flag.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Mobile.Forms.Services.Facebook.Requests;
using Lanrovo.Mobile.Forms.Services.Facebook.Responses;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;

namespace Lanrovo.Mobile.Forms.Services.Facebook
{
    public class Facebook : IFacebook
    {
        /// <summary>
        /// Every request sends this same fixed anon_id value; no per-install identifier is
        /// generated here.
        /// </summary>
        private const string DefaultAnonId = "1111 - 1111 - 1111 - 1111";

        /// <summary>
        /// Sent as the top-level event value of every request, while the specific event name goes
        /// inside the custom event.
        /// </summary>
        private const string CustomEventCategory = "CUSTOM_APP_EVENTS";

        private const string ActivateAppEventName = "fb_activate_app";

        private const string MobileContentViewEventName = "fb_mobile_content_view";
        
        private const string MovieContentType = "Movie";

        private const string MobilePurchaseEventName = "fb_mobile_purchase";

        private const string PurchaseContentType = "Purchase";

        private const string TicketPurchaseItemType = "Ticket";

        private const string ConcessionPurchaseItemType = "Concession";

        /// <summary>
        /// Every purchase value is labelled with this currency code; amounts are passed through
        /// without conversion.
        /// </summary>
        private const string Currency = "USD";

        /// <summary>
        /// Supplies both the tracking permission and the advertising id, and is set once by the
        /// constructor.
        /// </summary>
        private IDataPrivacyMgr _dataPrivacyMgr;

        /// <summary>
        /// Read from app settings on each call, so a settings change takes effect at the next event
        /// without recreating this object.
        /// </summary>
        private bool IsEnabled => MobileApp.Instance.Settings.EnableFacebookAPI;

        public Facebook(IDataPrivacyMgr dataPrivacyMgr)
        {
            _dataPrivacyMgr = dataPrivacyMgr;
        }

        /// <summary>
        /// Sends the activation event, which carries no content fields.
        /// </summary>
        public async Task<bool> ActivateAppAsync()
        {
            if (!IsEnabled)
            {
                return false;
            }

            // The consent check runs before any advertising info is read, so no device identifiers
            // are gathered when tracking is refused.
            if (!await IsTrackingAllowed())
            {
                return false;
            }

            bool isSuccess = false;

            try
            {
                // Both tracking flags below are derived from this one IsAdTrackingEnabled value,
                // as 1 or 0.
                AdvertisingInfo advertisingInfo = await _dataPrivacyMgr.GetAdvertisingInfo();

                // The email comes from the signed-in customer and is null when Account.Instance or
                // its Customer is null. The ad-tracking flag is passed to the hashing helper along
                // with it.
                var request = new ActivateAppRequest
                {
                    Event = CustomEventCategory,
                    AdvertiserTrackingEnabled = advertisingInfo.IsAdTrackingEnabled ? 1 : 0,
                    ApplicationTrackingEnabled = advertisingInfo.IsAdTrackingEnabled ? 1 : 0,
                    AdvertiserId = advertisingInfo.AdvertisingId,
                    AnonId = DefaultAnonId,
                    HashedEmail = EmailHelper.GetHashedEmail(Account.Instance?.Customer?.Email, advertisingInfo.IsAdTrackingEnabled),
                    CustomEvents = new List<BaseCustomEventInfo>
                    {
                        new BaseCustomEventInfo
                        {
                            // Only the name is set, so ContentType and ContentId stay null for
                            // activation.
                            EventName = ActivateAppEventName
                        }
                    },
                    ExtendedDeviceInfo = GetExtendedDeviceInfo()
                };

                // Because a new client is built for each call, its address and key are read from
                // the current environment and settings every time.
                var client = new FacebookServiceClient();
                var response = await client.ActivateAppAsync(request);
                isSuccess = response.Success;
            }
            catch (RestServiceResponseException ex)
            {
                // HTTP errors are wrapped with the request server, URL, method and status code
                // plus the device id, so the log shows which call failed and on which device.
                var customProperties = new Dictionary<string, string>
                {
                    { "DeviceId", MobileApp.Instance.DeviceId }
                };

                var serviceException = new TalvabexThirdPartyServiceResponseException(ex.RequestServer, ex.RequestUrl, ex.RequestMethod, ex.StatusCode, "Error calling Facebook API - Activate App", ex, customProperties);
                MobileApp.Instance.LogException(serviceException);
            }
            catch (Exception ex)
            {
                // Any other exception is logged unchanged and isSuccess stays false.
                MobileApp.Instance.LogException(ex);
            }

            return isSuccess;
        }

        /// <summary>
        /// Sends a content-view event for one movie, with the Movie content type and the movie's id
        /// as the content id. A null movie returns false before any request is built.
        /// </summary>
        public async Task<bool> MovieViewedAsync(Movie movie)
        {
            if (!IsEnabled)
            {
                return false;
            }

            if (!await IsTrackingAllowed())
            {
                return false;
            }

            if (movie == null)
            {
                return false;
            }

            bool isSuccess = false;

            try
            {
                AdvertisingInfo advertisingInfo = await _dataPrivacyMgr.GetAdvertisingInfo();

                var request = new MovieViewedRequest
                {
                    Event = CustomEventCategory,
                    AdvertiserTrackingEnabled = advertisingInfo.IsAdTrackingEnabled ? 1 : 0,
                    ApplicationTrackingEnabled = advertisingInfo.IsAdTrackingEnabled ? 1 : 0,
                    AdvertiserId = advertisingInfo.AdvertisingId,
                    AnonId = DefaultAnonId,
                    HashedEmail = EmailHelper.GetHashedEmail(Account.Instance?.Customer?.Email, advertisingInfo.IsAdTrackingEnabled),
                    CustomEvents = new List<BaseCustomEventInfo>
                    {
                        new BaseCustomEventInfo
                        {
                            EventName = MobileContentViewEventName,
                            ContentType = MovieContentType,
                            ContentId = movie.LanrovoId.ToString()
                        }
                    },
                    ExtendedDeviceInfo = GetExtendedDeviceInfo()
                };

                var client = new FacebookServiceClient();
                var response = await client.MovieViewedAsync(request);
                isSuccess = response.Success;
            }
            catch (RestServiceResponseException ex)
            {
                // The movie id is attached here instead of the device id, so the logged failure
                // points to the movie that was viewed.
                var customProperties = new Dictionary<string, string>
                {
                    { "MovieId", movie.LanrovoId.ToString() }
                };

                var serviceException = new TalvabexThirdPartyServiceResponseException(ex.RequestServer, ex.RequestUrl, ex.RequestMethod, ex.StatusCode, "Error calling Facebook API - Mobile Content View", ex, customProperties);
                MobileApp.Instance.LogException(serviceException);
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }

            return isSuccess;
        }

        /// <summary>
        /// Reports a ticket order as one purchase event whose value is the confirmation's Amount.
        /// </summary>
        public async Task<bool> PurchaseCompletedAsync(TicketConfirmation confirmation)
        {
            if (!IsEnabled)
            {
                return false;
            }

            if (!await IsTrackingAllowed())
            {
                return false;
            }

            if (confirmation == null)
            {
                return false;
            }

            bool isSuccess = false;

            try
            {
                AdvertisingInfo advertisingInfo = await _dataPrivacyMgr.GetAdvertisingInfo();

                // Flattens the order into one item per ticket line and one per concession line
                // across all showtimes. For example, a showtime with adult and child ticket lines
                // and one concession line gives three items, all carrying that showtime's movie
                // id.
                var items = new List<PurchaseItem>();
                foreach (ConfirmationShowtime showtime in confirmation.Showtimes)
                {
                    foreach (ConfirmationTicket ticket in showtime.Tickets)
                    {
                        // A ticket line with no price is reported at 0 instead of being skipped.
                        items.Add(new PurchaseItem
                        {
                            Id = showtime.MovieId.ToString(),
                            Quantity = ticket.Quantity,
                            Type = TicketPurchaseItemType,
                            Description = ticket.TicketType,
                            Price = ticket.TicketPrice.GetValueOrDefault()
                        });
                    }

                    // Concession lines use ProductSubTotal as the item price, while ticket lines
                    // use TicketPrice.
                    foreach (ConcessionItem concessionItem in showtime.ConcessionItems)
                    {
                        items.Add(new PurchaseItem
                        {
                            Id = showtime.MovieId.ToString(),
                            Quantity = concessionItem.Quantity,
                            Type = ConcessionPurchaseItemType,
                            Description = concessionItem.ProductName,
                            Price = concessionItem.ProductSubTotal
                        });
                    }
                }

                var request = new PurchaseCompletedRequest
                {
                    Event = CustomEventCategory,
                    AdvertiserTrackingEnabled = advertisingInfo.IsAdTrackingEnabled ? 1 : 0,
                    ApplicationTrackingEnabled = advertisingInfo.IsAdTrackingEnabled ? 1 : 0,
                    AdvertiserId = advertisingInfo.AdvertisingId,
                    AnonId = DefaultAnonId,
                    HashedEmail = EmailHelper.GetHashedEmail(Account.Instance?.Customer?.Email, advertisingInfo.IsAdTrackingEnabled),
                    CustomEvents = new List<PurchaseCustomEventInfo>
                    {
                        new PurchaseCustomEventInfo
                        {
                            // ValueToSum is the confirmation's Amount as given and is not computed
                            // from the item prices, so the two totals are independent.
                            EventName = MobilePurchaseEventName,
                            ContentType = PurchaseContentType,
                            ValueToSum = confirmation.Amount,
                            Currency = Currency,
                            Items = items
                        }
                    },
                    ExtendedDeviceInfo = GetExtendedDeviceInfo()
                };

                var client = new FacebookServiceClient();
                var response = await client.PurchaseCompletedAsync(request);
                isSuccess = response.Success;
            }
            catch (RestServiceResponseException ex)
            {
                // The confirmation number is attached so the logged failure can be traced to the
                // order.
                var customProperties = new Dictionary<string, string>
                {
                    { "ConfirmationId", confirmation.Confirmation.ToString() }
                };

                var serviceException = new TalvabexThirdPartyServiceResponseException(ex.RequestServer, ex.RequestUrl, ex.RequestMethod, ex.StatusCode, "Error calling Facebook API - Mobile Purchase", ex, customProperties);
                MobileApp.Instance.LogException(serviceException);
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }

            return isSuccess;
        }

        /// <summary>
        /// Reports a concession-only order. It sends the same event name, content type and currency
        /// and logs the same properties as the ticket overload; only the way items are built
        /// differs.
        /// </summary>
        public async Task<bool> PurchaseCompletedAsync(ConcessionConfirmation confirmation)
        {
            if (!IsEnabled)
            {
                return false;
            }

            if (!await IsTrackingAllowed())
            {
                return false;
            }

            if (confirmation == null)
            {
                return false;
            }

            bool isSuccess = false;

            try
            {
                AdvertisingInfo advertisingInfo = await _dataPrivacyMgr.GetAdvertisingInfo();

                var items = new List<PurchaseItem>();
                // Builds one item per concession line. Each item's Id here is the confirmation's
                // showtime id, while the ticket overload uses the movie id.
                foreach (ConcessionItem concessionItem in confirmation.ConcessionItems)
                {
                    items.Add(new PurchaseItem
                    {
                        Id = confirmation.ShowTimeId.ToString(),
                        Quantity = concessionItem.Quantity,
                        Type = ConcessionPurchaseItemType,
                        Description = concessionItem.ProductName,
                        Price = concessionItem.ProductSubTotal
                    });
                }

                var request = new PurchaseCompletedRequest
                {
                    Event = CustomEventCategory,
                    AdvertiserTrackingEnabled = advertisingInfo.IsAdTrackingEnabled ? 1 : 0,
                    ApplicationTrackingEnabled = advertisingInfo.IsAdTrackingEnabled ? 1 : 0,
                    AdvertiserId = advertisingInfo.AdvertisingId,
                    AnonId = DefaultAnonId,
                    HashedEmail = EmailHelper.GetHashedEmail(Account.Instance?.Customer?.Email, advertisingInfo.IsAdTrackingEnabled),
                    CustomEvents = new List<PurchaseCustomEventInfo>
                    {
                        new PurchaseCustomEventInfo
                        {
                            EventName = MobilePurchaseEventName,
                            ContentType = PurchaseContentType,
                            ValueToSum = confirmation.Amount,
                            Currency = Currency,
                            Items = items
                        }
                    },
                    ExtendedDeviceInfo = GetExtendedDeviceInfo()
                };

                var client = new FacebookServiceClient();
                var response = await client.PurchaseCompletedAsync(request);
                isSuccess = response.Success;
            }
            catch (RestServiceResponseException ex)
            {
                var customProperties = new Dictionary<string, string>
                {
                    { "ConfirmationId", confirmation.Confirmation.ToString() }
                };

                var serviceException = new TalvabexThirdPartyServiceResponseException(ex.RequestServer, ex.RequestUrl, ex.RequestMethod, ex.StatusCode, "Error calling Facebook API - Mobile Purchase", ex, customProperties);
                MobileApp.Instance.LogException(serviceException);
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }

            return isSuccess;
        }

        /// <summary>
        /// Asks the privacy manager with the fixed arguments true and false. Each public method
        /// awaits this right after the enabled check.
        /// </summary>
        protected async Task<bool> IsTrackingAllowed()
        {
            return await _dataPrivacyMgr?.IsTrackingAllowed(true, false);
        }

        /// <summary>
        /// The values carry no keys, so each one's meaning comes only from its position; inserting
        /// or removing an entry shifts every later one.
        /// </summary>
        private List<object> GetExtendedDeviceInfo()
        {
            // The sixteen entries include a fixed empty string in third place and three zeros
            // before the time zone display name, which keep their positions. Platform checks
            // choose Android values, and any other platform gets the iOS ones. On Android the
            // model is the manufacturer and model joined by a space; elsewhere a null model
            // becomes an empty string. Width and height are truncated by the int cast, so 1079.9
            // becomes 1079.
            var info = new List<object>
            {
                MobileApp.Instance.Platform == Framework.Enums.Mobile.Platform.Android ? "mmpa2" : "mmpi2",                 // Container Platform (android|iOS)
                MobileApp.Instance.Platform == Framework.Enums.Mobile.Platform.Android ? "com.lanrovo.mobile" : "com.lanrovo.lanrovoapp",       // Container Bundle ID
                string.Empty,
                MobileApp.Instance.AppInfo.AppVersion,                                      // App Version
                MobileApp.Instance.AppInfo.OsVersion,                                       // OS Version
                MobileApp.Instance.Platform == Framework.Enums.Mobile.Platform.Android ? $"{DeviceInfo.Manufacturer} {DeviceInfo.Model}" : DeviceInfo.Model ?? "",     // Device model
                "en_US",                                                                       // Locale
                TimeZoneInfo.Local.StandardName,                                             // Timezone
                "NoCarrier",                                                                 // network
                (int)DeviceDisplay.MainDisplayInfo.Width,                                    // device screen width
                (int)DeviceDisplay.MainDisplayInfo.Height,                                   // device screen height
                DeviceDisplay.MainDisplayInfo.Density,                                       // density
                0,
                0,
                0,
                TimeZoneInfo.Local.DisplayName                                               // TimeZone display name
            };

            return info;
        }
    }
}
