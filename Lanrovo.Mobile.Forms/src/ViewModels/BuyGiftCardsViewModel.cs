namespace Lanrovo.Mobile.Forms.ViewModels
{
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Autofac;
    using Lanrovo.Mobile.Forms.Services;
    using Xamarin.Essentials;

    /// <summary>
    ///     View model for the buy gift cards page
    /// </summary>
    public class BuyGiftCardsViewModel : TalvabexViewModel
    {
        /// <summary>
        ///     Constructs an instance of this view model
        /// </summary>
        /// <param name="scope">IoC container</param>
        public BuyGiftCardsViewModel(ILifetimeScope scope)
            : base(scope)
        {
            Title = "Gift Cards";
            InAppMessagePageName = "GiftCards";
            BuyGiftCardCommand = SetupAsyncCommand(BuyGiftCardHandler);
            AutoTrackTealiumPageView = true;

            SetTrackingPermission();
        }

        /// <summary>
        ///     This method tracks analytics on the page
        /// </summary>
        private void TrackAnalytics()
        {
            try
            {
                Analytics.MeasureScreen(AnalyticsScreenNames.BuyGiftCards);
            }
            catch
            {
                // don't allow any analytics to interfere with the use of the app
            }
        }

        /// <summary>
        /// URL of page to purchase gift cards
        /// </summary>
        public string GiftCardsMobileViewURL
        {
            // This is a separate setting from GiftCardsPurchaseURL. The buy command opens the
            // purchase URL, not this one.
            get => MobileApp.Instance.Settings.GiftCardsMobileViewURL;
        }

        /// <summary>
        ///     Command object for launching the gift card site in browser
        /// </summary>
        public ICommand BuyGiftCardCommand { get; private set; }

        private async Task BuyGiftCardHandler()
        {
            // A null or empty purchase URL makes the command do nothing, and nothing is tracked
            // either.
            if(!string.IsNullOrEmpty(GiftCardsPurchaseURL))
            {
                // Tracking runs before the browser opens and swallows its own exceptions, so a
                // tracking failure cannot stop the launch.
                TrackAnalytics();
                // External mode hands the URL to the system browser instead of showing it inside
                // the app.
                await Xamarin.Essentials.Browser.OpenAsync(GiftCardsPurchaseURL, BrowserLaunchMode.External);
            }
        }

        /// <summary>
        ///     URL of site to buy gift cards
        /// </summary>
        private string GiftCardsPurchaseURL
        {
            get => MobileApp.Instance.Settings.GiftCardsPurchaseURL;
        }

        /// <summary>
        ///     Title of the buy gift cards button
        /// </summary>
        public string PurchaseButtonTitle
        {
            get => "Shop Gift Cards";
        }

    }

}
