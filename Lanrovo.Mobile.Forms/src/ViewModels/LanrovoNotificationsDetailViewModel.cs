/*
 * Backs the detail screen for one notification. Prepare stores the notification view model passed
 * in and picks labels for two call-to-action buttons from its category. Each button's command
 * navigates by category or by the notification's own URL, reports a viewed event tagged with
 * category and button label, records a click-through, and then refreshes the notification view
 * model's bindings. The labels chosen in Prepare feed into the tags the handlers report.
 */
using Lanrovo.Mobile.Forms;
using Autofac;
using System.Threading.Tasks;
using Xamarin.Forms;
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LanrovoNotificationsDetailViewModel : TalvabexViewModel<LanrovoNotificationsDetailViewModel.Parameters>
	{
		/// <summary>
		/// Navigation argument handed to Prepare; its one property carries the notification to
		/// show.
		/// </summary>
		public class Parameters
		{
			public LanrovoNotificationViewModel TalvabexNotificationViewModel { get; set; }
		}

		public LanrovoNotificationsDetailViewModel(ILifetimeScope scope) : base(scope)
		{
            // Starts with a fresh notification view model so that HasCategory and the handlers
            // have an object to read before Prepare supplies the real one.
            this.LanrovoNotificationViewModel = new LanrovoNotificationViewModel(Scope);
            // Both commands wrap async handlers through the base class helper; each handler awaits
            // navigation before reporting and tracking.
            this.CTA1_NavigateCommand = this.SetupAsyncCommand(this.CTA1_NavigateHandler);
            this.CTA2_NavigateCommand = this.SetupAsyncCommand(this.CTA2_NavigateHandler);
        }

        private LanrovoNotificationViewModel _lanrovoNotificationViewModel;
        public LanrovoNotificationViewModel LanrovoNotificationViewModel
        {
            get
            {
                return _lanrovoNotificationViewModel;
            }
            set
            {
                _lanrovoNotificationViewModel = value;
                // Every assignment, including null or the same instance, raises change
                // notifications for all properties, so derived bindings such as HasCategory are
                // re-read.
                RaiseAllPropertiesChanged();
            }
        }

        public bool HasCategory
        {
            get
            {
                // A whitespace-only category counts as missing, which sends both handlers down the
                // generic branch and makes SetupCTAButtonText use the default text.
                return !string.IsNullOrWhiteSpace(this.LanrovoNotificationViewModel.Category);
            }
        }

        public Command CTA1_NavigateCommand { get; protected set; }

        private async Task CTA1_NavigateHandler()
        {
            var notification = LanrovoNotificationViewModel.LanrovoNotification;

            if (HasCategory)
            {
                // With a category, the first button always takes the movie route; it passes false
                // where the second button passes true for TicketsOnSale.
                var navUrl = UrlHelper.BuildMovieNavUrl(notification, false);

                await Navigate(navUrl);

                // The categorized event is reported only for a positive MovieId; for example,
                // category TicketsOnSale with label "Buy Tickets" gives the tag
                // TicketsOnSale|BuyTickets once spaces are stripped.
                if (notification.MovieId > 0)
                {
                    var btnTxt = (this.CTA_ButtonText1 ?? string.Empty).Replace(" ", "");
                    var notificationTag = $"{notification.Category}|{btnTxt}";
                    NotificationsMgr.Instance.ReportNotificationEvent(notification, NotificationsMgr.NoficationEvent.NotificationViewed, notificationTag, EventLocation);
                }

            }
            else
            {
                if (!string.IsNullOrWhiteSpace(this.LanrovoNotificationViewModel.NavigationUrl))
                {
                    await Navigate(this.LanrovoNotificationViewModel.NavigationUrl);
                }

                // Without a category, the event is reported whether or not any navigation
                // happened, always with this fixed tag.
                var notificationTag = "Generic|Click";
                NotificationsMgr.Instance.ReportNotificationEvent(notification, NotificationsMgr.NoficationEvent.NotificationViewed, notificationTag, EventLocation);
            }

            // Click-through is recorded last on every path, after navigation and reporting; change
            // notifications on the notification view model are then raised again.
            await NotificationsMgr.Instance.TrackClickThruAsync(this.LanrovoNotificationViewModel.LanrovoNotification);
            this.LanrovoNotificationViewModel.RaiseAllPropertiesChanged();
        }

        public Command CTA2_NavigateCommand { get; protected set; }

        private async Task CTA2_NavigateHandler()
        {
            var notification = LanrovoNotificationViewModel.LanrovoNotification;

            if (HasCategory)
            {
                // Unlike the first button, the second navigates only for these two categories and
                // reports without checking MovieId; any other category navigates nowhere but is
                // still reported.
                if (notification.Category == "TicketsOnSale")
                {
                    var navUrl = UrlHelper.BuildMovieNavUrl(notification, true);
                    await Navigate(navUrl);
                }
                else if (notification.Category == "Info" && !string.IsNullOrWhiteSpace(notification.NavigationUrl))
                {
                    await Navigate(notification.NavigationUrl);
                }

                // For a category with no preset texts, CTA_ButtonText2 is never assigned, so
                // the tag carries an empty button text here.
                var btnTxt = (this.CTA_ButtonText2 ?? string.Empty).Replace(" ", "");
                // For category Info with label "Learn More", this yields Info|LearnMore.
                var notificationTag = $"{notification.Category}|{btnTxt}";
                NotificationsMgr.Instance.ReportNotificationEvent(notification, NotificationsMgr.NoficationEvent.NotificationViewed, notificationTag, EventLocation);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(this.LanrovoNotificationViewModel.NavigationUrl))
                {
                    await Navigate(this.LanrovoNotificationViewModel.NavigationUrl);
                }

                var notificationTag = "Generic|Click";
                NotificationsMgr.Instance.ReportNotificationEvent(notification, NotificationsMgr.NoficationEvent.NotificationViewed, notificationTag, EventLocation);
            }

            await NotificationsMgr.Instance.TrackClickThruAsync(this.LanrovoNotificationViewModel.LanrovoNotification);
            this.LanrovoNotificationViewModel.RaiseAllPropertiesChanged();
        }

        public override void Prepare(Parameters parameter)
		{
			if (parameter != null)
			{
                this.LanrovoNotificationViewModel = null;
                this.LanrovoNotificationViewModel = parameter.TalvabexNotificationViewModel;
                // Labels are chosen from the newly stored view model; a null parameter leaves the
                // previous notification and labels in place.
                SetupCTAButtonText(this.LanrovoNotificationViewModel);
            }
        }

        /// <summary>
        /// Location string sent with every event this screen reports.
        /// </summary>
        private const string EventLocation = "NotificationDetail";

        private string _CTA_ButtonText1;
        private string _CTA_ButtonText2;

        public string CTA_ButtonText1
        {
            get => _CTA_ButtonText1;
            set => SetProperty(ref _CTA_ButtonText1, value);
        }

        public string CTA_ButtonText2
        {
            get => _CTA_ButtonText2;
            set => SetProperty(ref _CTA_ButtonText2, value);
        }

        /// <summary>
        /// Maps TicketsOnSale to Buy Tickets and View Trailer, and Info to Book Now and Learn More.
        /// A blank category sets only the first label, from the notification's default text.
        /// </summary>
        private void SetupCTAButtonText(LanrovoNotificationViewModel lanrovoNotificationViewModel)
        {
            if (!string.IsNullOrWhiteSpace(lanrovoNotificationViewModel.Category))
            {
                // Matching is exact and case-sensitive, so a value such as "ticketsonsale" gets no
                // preset labels.
                if (lanrovoNotificationViewModel.Category == "TicketsOnSale")
                {
                    CTA_ButtonText1 = "Buy Tickets";
                    CTA_ButtonText2 = "View Trailer";
                    return;
                }

                if (lanrovoNotificationViewModel.Category == "Info")
                {
                    CTA_ButtonText1 = "Book Now";
                    CTA_ButtonText2 = "Learn More";
                    return;
                }
            }
            else
            {
                CTA_ButtonText1 = lanrovoNotificationViewModel.Default_CTA_Text;
            }
        }
    }
}
