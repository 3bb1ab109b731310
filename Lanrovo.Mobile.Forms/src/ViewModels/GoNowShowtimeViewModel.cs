/*
 * Backs one "go now" showtime entry. The shared GoNowShowtime drives three commands, and each one
 * does nothing when it is null. A tap records analytics, then either shows a refresh alert for a
 * showtime that can no longer be sold or opens the ticket purchase page as a modal. A press opens
 * the movie detail page. A long press gives haptic feedback and opens a movie info popup.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Views;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Teal;
using System;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class GoNowShowtimeViewModel : TalvabexViewModel
    {
        #region Variables/Properties

        private GoNowShowtime _goNowShowtime;
        public GoNowShowtime GoNowShowtime
        {
            get { return _goNowShowtime; }
            protected set { SetProperty(ref _goNowShowtime, value); }
        }

        /// <summary>
        /// Supplied by whoever creates this view model; it is awaited only from the button on the
        /// "not available" alert.
        /// </summary>
        private Func<Task> RefreshAction { get; set; }

        /// <summary>
        /// Not set by the constructor, so the creator assigns it afterwards; it is sent with the
        /// "starting_soon" home page event.
        /// </summary>
        public int EventIndexNumber { get; set; }

        #endregion


        #region Constructor

        public GoNowShowtimeViewModel(ILifetimeScope scope, GoNowShowtime gns, Func<Task> refreshAction)
                : base(scope)
        {
            RefreshAction = refreshAction;

            GoNowShowtime = gns;

            // Only the tap command gets the extra flags and the global coordinator scope; the two
            // press commands use the defaults of SetupAsyncCommand.
            GoNowShowtimeSelectedCommand = SetupAsyncCommand(GoNowShowtimeSelectedHandler, true, true, CommandCoordinatorScope.Global);
            LongPressedCommand = SetupAsyncCommand(LongPressedHandler);
            PressedCommand = SetupAsyncCommand(PressedCommandHandler);

        }

        #endregion


        #region Handlers


        public ICommand GoNowShowtimeSelectedCommand { get; set; }

        async Task GoNowShowtimeSelectedHandler()
        {
            if (GoNowShowtime == null)
                return;

            // Both tracking calls run before the sellability check, so taps on showtimes that have
            // passed are still counted.
            TrackAnalytics(AnalyticsActions.GoNowItemTapped);
            HomeViewModel.TrackHomePageEvent("starting_soon", this.EventIndexNumber);

            // The handler returns after the alert, so an unsellable showtime is never
            // click-tracked and never opens the purchase page.
            if (!GoNowShowtime.Showtime.IsSellable())
            {
                string headerText = "Showtime Not Available";
                string helpText = "The showtime you selected has passed.";
                string buttonText = "Refresh Page";

                ShowAlert(headerText, helpText, buttonText, Action);

                // Declared async void so it fits the parameterless callback ShowAlert takes; the
                // refresh runs when the alert's button is used.
                async void Action()
                {
                    await RefreshAction.Invoke();
                }

                return;
            }

            TealiumService.TrackShowtimeClick(GoNowShowtime.LanrovoId, GoNowShowtime.Title, GoNowShowtime.Showtime.StartTime);

            // The URL is built from the theater selected app-wide plus this item's movie and
            // showtime; the two remaining arguments are null.
            var urlHelper = new BuyTicketsUrlHelper(MobileApp.Instance.SelectedTheater, GoNowShowtime.Movie, GoNowShowtime.Showtime, null, null);
            var parameters = new BuyTicketsPurchaseViewModel.Parameters()
            {
                Movie = GoNowShowtime.Movie,
                Showtime = GoNowShowtime.Showtime,
                PurchaseUrl = urlHelper.GetPurchaseUrl()
            };

            await this.NavigateModal<BuyTicketsPurchaseViewModel, BuyTicketsPurchaseViewModel.Parameters>(parameters, true);
        }


        public ICommand PressedCommand { get; }
        public async Task PressedCommandHandler()
        {
            if (GoNowShowtime == null)
                return;

            // The id comes from the converted movie metadata, while the long-press path reads
            // GoNowShowtime.LanrovoId directly.
            var fetchedModel = GoNowShowtime.Movie.ToMovieMetaData();

            // Unlike the long-press parameters, these carry the selected date and leave
            // MovieDetailMode unset.
            var parameters = new MovieDetailViewModel.Parameters()
            {
                LanrovoId = fetchedModel.LanrovoId,
                Theater = MobileApp.Instance.SelectedTheater,
                SelectedDate = MobileApp.Instance.SelectedDate,
            };

            await this.Navigate<MovieDetailViewModel, MovieDetailViewModel.Parameters>(parameters, true);
        }


        public ICommand LongPressedCommand { get; set; }

        async Task LongPressedHandler()
        {
            if (GoNowShowtime != null)
            {
                // Any exception from haptics, analytics or the popup push is logged and swallowed,
                // so the command never fails.
                try
                {
                    HapticFeedback.Perform(HapticFeedbackType.LongPress);
                    TrackAnalytics(AnalyticsActions.GoNowItemLongPressed);

                    var parameters = new MovieDetailViewModel.Parameters
                    {
                        LanrovoId = GoNowShowtime.LanrovoId,
                        Theater = MobileApp.Instance.SelectedTheater,
                        MovieDetailMode = MovieDetailMode.Theater
                    };

                    var vm = new MovieInfoPopupViewModel(this.Scope, 
                        GoNowShowtime.Movie.ToMovieMetaData(),
                        parameters);

                    var popup = new MovieInfoPopUpPage
                    {
                        BindingContext = vm
                    };

                    await PopupNavigation.Instance.PushAsync(popup);
                }
                catch (Exception e)
                {
                    MobileApp.Instance.LogException(e);
                }
            }
        }

        #endregion


        #region Analytics

        /// <summary>
        /// Builds the event properties from the signed-in customer, the movie and the showtime,
        /// then sends them under the given action name.
        /// </summary>
        private void TrackAnalytics(string action)
        {
            if (GoNowShowtime == null)
                return;

            try
            {
                var dict = new Dictionary<string, string>();

                // A signed-in customer's id is used; otherwise the value "Guest" is recorded.
                if (Account.Instance.IsLoggedIn) {
                    dict.Add("Customer Id", Account.Instance.Customer.Id.ToString());
                }
                else {
                    dict.Add("Customer Id", "Guest");
                }

                dict.Add("Movie Id", GoNowShowtime.Movie.LanrovoId.ToString());
                // If Showtime is null the value added is null rather than an exception being
                // thrown.
                dict.Add("ShowtimeId", GoNowShowtime.Showtime?.Id.ToString());

                // Any failure while building or sending the event is logged instead of reaching
                // the command.
                Analytics.MeasureEvent(action, dict);
            }
            catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
            }
        }

        #endregion

    }
}
