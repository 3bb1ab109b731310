/*
 * Builds ticket purchase addresses from a theater, movie, showtime, print type and the chosen line
 * items, and classifies addresses met during the web flow. GetPurchaseUrl chooses between the web
 * ticket selector path TicketSeatMap/Mobile and the legacy TicketSelector.aspx by the
 * UseWebTicketSelector setting. For a logged-in customer it appends credentials to the common
 * address. Every address starts from GetAddress, which prefers GlobalWebAddress and otherwise asks
 * a CustomerClient for its service address. The static predicates test for substrings, and
 * GetUrlQueryParams splits a query into a dictionary.
 */
using System.Collections.Generic;
using System.Net.Http;
using Lanrovo.Framework.Enums.Mobile;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.ViewModels {
    public class BuyTicketsUrlHelper {
        public BasicTheater Theater { get; protected set; }
        public BasicMovie Movie { get; protected set; }
        public BasicShowtime Showtime { get; protected set; }
        public string PrintTypeName { get; protected set; }
        public List<BuyTicketsLineItemViewModel> TicketTypeLineItems { get; protected set; }

        public BuyTicketsUrlHelper(BasicTheater theater, BasicMovie movie, BasicShowtime showtime, string printTypeName, List<BuyTicketsLineItemViewModel> ticketTypeLineItems) {
            Theater = theater;
            Movie = movie;
            Showtime = showtime;
            PrintTypeName = printTypeName;
            TicketTypeLineItems = ticketTypeLineItems;
        }
        /// <summary>
        /// scanCC becomes 1 or 0 in the scancc or ScanCC query value.
        /// </summary>
        public string GetPurchaseUrl(bool scanCC = false) {
            var purchaseUrl = string.Empty;
            if (MobileApp.Instance.Settings.UseWebTicketSelector) {
                purchaseUrl = Account.Instance.IsLoggedIn ? GetWebTicketSelectorUrlForLoggedInUser(Account.Instance.Customer.Id, MobileApp.Instance.Platform, scanCC) : GetCommonWebTicketSelectorUrl(MobileApp.Instance.Platform, scanCC);
            } else {
                purchaseUrl = Account.Instance.IsLoggedIn ? GetLegacyPurchaseUrlForLoggedInUser(Account.Instance.Customer.Id, Account.Instance.Customer.Email, MobileApp.Instance.Platform, scanCC) : GetLegacyCommonPurchaseUrl(MobileApp.Instance.Platform, scanCC);                
            }
            return purchaseUrl;
        }
        private string GetLegacyPurchaseUrlForLoggedInUser(int customerId, string email, Platform platform, bool scanCC) {
            // Email and token are both escaped before being appended after the common legacy
            // query.
            return GetLegacyCommonPurchaseUrl(platform, scanCC) + 
                string.Format("&user_email={0}&token={1}&customer_id={2}", EscapeExtension.EscapeData(email),  EscapeExtension.EscapeData(AuthenticatedServiceClient.Token.Token), customerId);
        }
        private string GetLegacyCommonPurchaseUrl(Platform platform, bool scanCC) {
            var client = new CustomerClient();
            // Theme is 1 for the light theme and 2 otherwise, including when App.Current is null;
            // StartTime uses the sortable "s" format yyyy-MM-ddTHH:mm:ss.
            var url = $"{GetAddress()}/TicketSelector.aspx?movie_id={Movie.LanrovoId}&movie_title={EscapeExtension.EscapeData(Movie.Title)}&print_type={EscapeExtension.EscapeData(PrintTypeName)}&seating_id={Showtime.SeatingConfigId}&showtime={Showtime.StartTime.ToString("s")}&showtime_id={Showtime.Id}&site_type=mobile_app&platform_id={(int)platform}&theater_id={Theater.Id}&scancc={(scanCC ? 1 : 0)}&theme={(App.Current?.SelectedTheme == AppTheme.Light ? 1 : 2)}";
            // A null line item list yields the address with no product groups.
            if (TicketTypeLineItems == null) return url;
            foreach (var item in TicketTypeLineItems) {
                // Only lines with a positive Count are added, each as a repeated product_id,
                // product_variant_id, quantity, catalog_id group; two adult tickets and zero child
                // tickets give a single group with quantity=2.
                if (item.Count > 0) {
                    url += $"&product_id={item.PriceInfo.ProductId}&product_variant_id={item.PriceInfo.VariantId}&quantity={item.Count}&catalog_id={item.PriceInfo.CatalogId}";
                }
            }
            return url;
        }
        private string GetWebTicketSelectorUrlForLoggedInUser (int customerId, Platform platform, bool scanCC) {
            var client = new CustomerClient();
            var url = GetCommonWebTicketSelectorUrl(platform, scanCC);
            // Credentials are appended only for a positive customer id and a non-empty token;
            // otherwise the guest address is returned unchanged.
            if (customerId > 0) { 
                var token = AuthenticatedServiceClient.Token?.Token;
                if (!string.IsNullOrEmpty(token)) {
                    url += $"&CustomerId={customerId}&Token={EscapeExtension.EscapeData(token)}";
                }
            }
            return url;
        }
        private string GetCommonWebTicketSelectorUrl(Platform platform, bool scanCC) {
            var client = new CustomerClient();
            // Unlike the legacy form, this address carries no print type and no line items, but
            // adds LinkedShowtimeId.
            var url = $"{GetAddress()}/TicketSeatMap/Mobile?TheaterId={Theater.Id}&LanrovoMovieId={Movie.LanrovoId}&Showtime={Showtime.StartTime.ToString("s")}&ShowtimeId={Showtime.Id}&PlatformId={(int)platform}&ScanCC={(scanCC ? 1 : 0)}&Theme={(App.Current?.SelectedTheme == AppTheme.Light ? 1 : 2)}&LinkedShowtimeId={Showtime.LinkedShowtimeId}";
            return url;
        }

        public static string GlobalWebAddress { get; set; }
        public static string GetAddress() {
            if (string.IsNullOrEmpty(GlobalWebAddress))
                return ((HttpServiceClient)new CustomerClient()).GetServiceAddressForCall();
            else
                return GlobalWebAddress;
        }
        public static bool IsConfirmarionRedirectUrl(string url) {
            // These three checks use case-sensitive Contains, while the ones below ignore case.
            if (url.Contains("mobileappconfirmation.aspx"))
                return true;
            return false;
        }
        public static bool IsRefundConfirmationUrl(string url) {
            if (url.Contains("Confirmation/"))
                return true;
            return false;
        }
        public static bool IsRefundCancelledUrl(string url) {
            if (url.Contains("account/purchase"))
                return true;
            return false;
        }
        public static bool IsTicketSelectorMapUrl(string url) {
            // IndexOf must be greater than 0, so a match at the very start of the string does not
            // count.
            return (url.IndexOf("ticketseatmap", System.StringComparison.CurrentCultureIgnoreCase) > 0);
        }
        public static bool IsConcessionsUrl(string url) {
            return (url.IndexOf("concessions", System.StringComparison.CurrentCultureIgnoreCase) > 0);
        }
        public static bool IsShoppingCartUrl(string url) {
            return (url.IndexOf("shoppingcart", System.StringComparison.CurrentCultureIgnoreCase) > 0);
        }
        public static bool IsBrowseMoviesUrl(string url) {
            // Also true for any address matched by IsSeatSwapMoviesyUrl, since
            // "seatSwapCompleteMovies" contains "movies" when case is ignored.
            return (url.IndexOf("movies", System.StringComparison.CurrentCultureIgnoreCase) > 0);
        }
        public static bool IsSeatSwapTicketHistoryUrl(string url) {
            return (url.IndexOf("seatSwapCompletePurchaseHistory", System.StringComparison.CurrentCultureIgnoreCase) > 0);
        }
        public static bool IsSeatSwapMoviesyUrl(string url) {
            return (url.IndexOf("seatSwapCompleteMovies", System.StringComparison.CurrentCultureIgnoreCase) > 0);
        }
        public static bool IsCancelSeatSwapUrl(string url) {
            return (url.IndexOf("seatSwapCancel", System.StringComparison.CurrentCultureIgnoreCase) > 0);
        }
        /// <summary>
        /// Keys and values are unescaped after splitting, so an escaped '&amp;' or '=' stays inside
        /// its value. A duplicate key makes Add throw. A parameter without '=', or an address with
        /// no query, throws on keyValue[1].
        /// </summary>
        public static Dictionary<string, string> GetUrlQueryParams(string url) {
            var parameters = new Dictionary<string, string>();
            var uri = new System.Uri(url);
            // Every '?' is removed, not only the leading one.
            var queries = uri.Query.Replace("?", "").Split('&');
            foreach (var queryParam in queries) {
                // Splitting at most twice keeps later '=' in the value: "a=b=c" gives key "a" and
                // value "b=c".
                var keyValue = queryParam.Split(new[] { '=' }, 2);
                parameters.Add(System.Uri.UnescapeDataString(keyValue[0]), System.Uri.UnescapeDataString(keyValue[1]));
            }
            return parameters;
        }
    }
}
