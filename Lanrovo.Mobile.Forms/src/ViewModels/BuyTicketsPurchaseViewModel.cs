/*
 * Drives the checkout web view. Prepare copies the movie, showtime and purchase address from the
 * navigation parameters, and WebViewUrl exposes that address to the base web view model.
 * Initialize records a checkout screen view. ShowConfirmation, executed with a confirmation
 * redirect address, reads the email and cnum query values, navigates to the confirmation view
 * model and then closes this one. TrackAnalytics sends a purchase event carrying customer, movie
 * and showtime ids.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class BuyTicketsPurchaseViewModel : TalvabexWebViewModel<BuyTicketsPurchaseViewModel.Parameters>
    {
        public class Parameters
        {
            public BasicMovie Movie { get; set; }
            public BasicShowtime Showtime { get; set; }
            public string PurchaseUrl { get; set; }
        }

        public BasicMovie Movie { get; protected set; }
        public BasicShowtime Showtime { get; protected set; }
        public string PurchaseUrl { get; protected set; }
        public override string WebViewUrl { 
            get { return PurchaseUrl; }
            set { 
                PurchaseUrl = value;
                RaisePropertyChanged("WebViewUrl");
                RaisePropertyChanged("WebViewHttpHeaders");
            }
        }

        public BuyTicketsPurchaseViewModel(ILifetimeScope scope) : base(scope) {
            ShowConfirmation = SetupAsyncCommand<string>(ShowConfirmationHandler);
            AutoTrackTealiumPageView = true;
        }
        /// <summary>
        /// A null parameter leaves all three properties unset, so WebViewUrl stays null.
        /// </summary>
        public override void Prepare(Parameters parameter) {
            if (parameter != null) {
                Movie = parameter.Movie;
                Showtime = parameter.Showtime;
                PurchaseUrl = parameter.PurchaseUrl;

            }
        }

        public override async Task Initialize() {
            await base.Initialize();
            Analytics.MeasureScreen(AnalyticsScreenNames.BuyTicketsCheckout);
        }
        public ICommand ShowConfirmation { get; protected set; }
        public async Task ShowConfirmationHandler(string confirmationRedirectUrl) {
            var parameters = TalvabexWebViewModel.GetUrlQueryParams(confirmationRedirectUrl);
                // A missing email or cnum key throws KeyNotFoundException and a non-numeric cnum
                // makes long.Parse throw; in either case navigation and Close are skipped.
                await Navigate<BuyTicketsConfirmationViewModel, BuyTicketsConfirmationViewModel.Parameters>(new BuyTicketsConfirmationViewModel.Parameters() { 
                    EmailId = parameters["email"],
                    ConfirmationId = long.Parse(parameters["cnum"]),
                    PurchaseCompletion = true
            });
            // Close only runs after the navigation to the confirmation view model has completed.
            await Close();
        }

        public void TrackAnalytics(string action) {
            var eventProps = new Dictionary<string, string>();

            if (Account.Instance.IsLoggedIn) {
                eventProps.Add("CustomerId", Account.Instance.Customer.Id.ToString());
            } else {
                eventProps.Add("CustomerId", "Guest");
            }
            // When Movie or Showtime is null, the key is still added with a null value.
            eventProps.Add("MovieId", Movie?.LanrovoId.ToString());
            eventProps.Add("ShowtimeId", Showtime?.Id.ToString());
            Analytics.MeasureEvent(AnalyticsCategory.Purchase, eventProps);
        }
    }
}
