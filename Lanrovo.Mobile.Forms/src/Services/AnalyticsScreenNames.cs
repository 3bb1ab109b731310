/*
 * Holds the screen-name strings used for analytics as public static fields of one static class,
 * with no methods or logic of its own. A caller reads a field when it reports a screen, so the
 * string sent is whatever the field holds at that moment. Because the fields are shared app-wide,
 * reassigning one anywhere changes the value for every later reader. Several features have both a
 * title-case entry and a lower-case entry further down.
 */
namespace Lanrovo.Mobile.Forms.Services
{
    /// <summary>
    /// Screen names for analytics. The string values are what matter, and they often differ from
    /// the member names, e.g. ForgotPassword is "Reset Password" and MyPurchases is "Your
    /// Purchases". These are static fields, not const or readonly, so any code can reassign them.
    /// </summary>
    public static class AnalyticsScreenNames
    {
        public static string TheaterHome = "Theater Home";
        /// <summary>
        /// CineMode and RecurringPayments are written without a space, unlike the spaced title-case
        /// values around them, so a search for "Cine Mode" or "Recurring Payments" finds neither.
        /// </summary>
        public static string CineMode = "CineMode";
        public static string CineModeRewards = "CineMode Rewards";
        public static string LoyaltyExternalLink = "Loyalty External Link";
        public static string FeaturedTab = "Featured Tab";
        public static string MoviesTab = "Movies Tab";
        /// <summary>
        /// The two showtimes values share the prefix "Showtimes by" and differ only in their last
        /// words, "Movie Tab" and "Start Time Tab".
        /// </summary>
        public static string ShowtimesTabByMovieTitle = "Showtimes by Movie Tab";
        public static string ShowtimesTabByStartTime = "Showtimes by Start Time Tab";
        public static string MovieDetail = "Movie Detail";
        public static string PlayTrailer = "Play Trailer";
        public static string TheaterAmenities = "Theater Amenities";
        public static string TheaterLanding = "Theater Landing";
        public static string BuyTickets = "Buy Tickets";
        /// <summary>
        /// The checkout value spells "Check Out" as two words, and BuySIATCheckout uses the same
        /// spelling.
        /// </summary>
        public static string BuyTicketsCheckout = "Buy Tickets Check Out";
        public static string BuyTicketsConfirmation = "Buy Tickets Confirmation";
        /// <summary>
        /// The "Your ..." values belong to members named Your or My, e.g. YourFavoriteTheaters is
        /// "Your Favorites". Search by value as well as by name.
        /// </summary>
        public static string YourAccount = "Your Account";
        public static string YourFavoriteTheaters = "Your Favorites";
        public static string YourGiftCards = "Your Gift Cards";
        public static string BuyGiftCards = "Buy Gift Cards";
        public static string GiftCardDetail = "Gift Card Detail";
        public static string MyPurchases = "Your Purchases";
        public static string RecurringPayments = "RecurringPayments";
        /// <summary>
        /// RewardDetails maps to the singular "Reward Detail", while Promotion maps to the plural
        /// "Promotions", so whether a value is singular or plural does not follow the member name.
        /// </summary>
        public static string RewardDetails = "Reward Detail";
        public static string MyTickets = "Your Tickets";
        public static string Promotion = "Promotions";
        public static string Register = "Register";
        public static string RegisterGiftCard = "Register Gift Card";
        public static string UnifiedSearch = "Unified Search";
        public static string Settings = "Settings";
        public static string Login = "Login";
        public static string ForgotPassword = "Reset Password";
        public static string Offline = "Offline";
        public static string OfflineLoyalty = "Offline Loyalty";
        /// <summary>
        /// AboutLandingPage sends "About Us", a value not built from its name.
        /// </summary>
        public static string AboutLandingPage = "About Us";
        public static string ContactLanrovo = "Contact Lanrovo";
        /// <summary>
        /// This value is lower case, unlike its title-case neighbours, and it must be matched
        /// exactly as written.
        /// </summary>
        public static string AboutApp = "about app";
        public static string TermsConditions = "Terms Conditions";
        public static string UpdateProfile = "Update Profile";
        public static string PersonalInformation = "Personal Information";
        public static string UpdateEmailAddress = "Update Email Address";
        public static string ChangePassword = "Change Password";
        public static string ChangeShippingAddress = "Change Shipping Address";
        public static string TheaterMap = "Theater Map";
        /// <summary>
        /// Every Loyalty value starts with "Loyalty ", and the three confirm screens add "Reward"
        /// to the value; for example, LoyaltyShippableConfirm is "Loyalty Shippable Reward
        /// Confirm".
        /// </summary>
        public static string LoyaltyMain = "Loyalty Main";
        public static string LoyaltyAllAvailableRewards = "Loyalty All Available Rewards";
        public static string LoyaltyRedeem = "Loyalty Redeem";
        public static string LoyaltyHistory = "Loyalty History";
        public static string LoyaltyLink = "Loyalty Link";
        public static string LoyaltyOnlineCode = "Loyalty Online Code";
        public static string LoyaltyRewardUnlockDirections = "Loyalty Reward Unlock Directions";
        public static string LoyaltyShippableConfirm = "Loyalty Shippable Reward Confirm";
        public static string LoyaltySweepstakesConfirm = "Loyalty Sweepstakes Reward Confirm";
        public static string LoyaltyBingoConfirm = "Loyalty Bingo Reward Confirm";
        public static string Notifications = "Notifications";
        public static string SubscriptionsMain = "Subscriptions Main";
        public static string SubscriptionsReactConfirm = "Subscriptions Rect Confirm";
        /// <summary>
        /// Home, Movies, Theaters and More are single words, and Movies is a separate entry from
        /// MoviesTab ("Movies Tab").
        /// </summary>
        public static string Home = "Home";
        public static string Movies = "Movies";
        public static string Theaters = "Theaters";
        public static string MovieRewards = "Movie Rewards";
        public static string MovieRewardsInfo = "Movie Rewards Info";
        public static string More = "More";
        /// <summary>
        /// Both pause values use the plural "Subscriptions" although their member names say
        /// Subscription, while SubscriptionChangePlan keeps the singular in its value.
        /// </summary>
        public static string SubscriptionPause = "Subscriptions Pause";
        public static string SubscriptionPauseConfirmation = "Subscriptions Pause Confirmation";
        public static string ThemeSetting = "Theme Setting";
        /// <summary>
        /// TransactionsDetails is plural in its name but sends the singular "Transaction Details".
        /// </summary>
        public static string TransactionsDetails = "Transaction Details";
        public static string RefundConfirmation = "Refund Confirmation";
        /// <summary>
        /// MovieInfoPopup sends "Movies LongPress PopUp", with LongPress and PopUp capitalised
        /// exactly as written.
        /// </summary>
        public static string MovieInfoPopup = "Movies LongPress PopUp";
        public static string DelayBilling = "Delay Billing";
        public static string SubscriptionChangePlan = "Subscription Change Plan";
        public static string AppTrackingTransparency = "App Tracking Transparency";
        /// <summary>
        /// The SIAT entries follow the same pattern as the BuyTickets entries: a base screen, a
        /// "Check Out" screen and a "Confirmation" screen.
        /// </summary>
        public static string BuySIAT = "Buy SIAT";
        public static string BuySIATCheckout = "Buy SIAT Check Out";
        public static string BuySIATConfirmation = "Buy SIAT Confirmation";
        /// <summary>
        /// This value is "Change Seats WebView", which is different from
        /// AnalyticsEventIds.ChangeSeats ("ChangeSeats").
        /// </summary>
        public static string ChangeSeats = "Change Seats WebView";
        public static string AddMFASMSPhone = "Add MFA SMS Phone";
        /// <summary>
        /// From here on the values are lower case. They are separate entries from similar
        /// title-case ones above: TermsConditions and TermsAndConditions are distinct, and so are
        /// MyTickets and YourTickets.
        /// </summary>
        public static string GuestServices = "guest services";
        public static string MPAARating = "mpaa rating";
        public static string PrivacyPolicy = "privacy policy";
        public static string TermsAndConditions = "terms and conditions";
        public static string ContactUs = "contact us";
        public static string FAQs = "faqs";
        /// <summary>
        /// GiftCardBalance sends "check gift card balance", which begins with a verb that the
        /// member name does not have.
        /// </summary>
        public static string GiftCardBalance = "check gift card balance";
        public static string RequestRefund = "request refund";
        public static string DoNotSellMyPersonalInformation = "do not sell my personal information";
        public static string GuestServiceOptions = "guest service options";
        /// <summary>
        /// LanrovoMovieRewards is the lower-case "lanrovo movie rewards", a separate entry from
        /// MovieRewards ("Movie Rewards") above.
        /// </summary>
        public static string LanrovoMovieRewards = "lanrovo movie rewards";
        public static string YourTickets = "your tickets";
        public static string FoodAndDrink = "food and drink";
        /// <summary>
        /// GiftCards ("gift cards") is a separate entry from YourGiftCards and BuyGiftCards in the
        /// title-case group.
        /// </summary>
        public static string GiftCards = "gift cards";
        /// <summary>
        /// DarkTheme ("dark theme") is a separate entry from ThemeSetting ("Theme Setting").
        /// </summary>
        public static string DarkTheme = "dark theme";
        public static string SignOut = "sign out";
        /// <summary>
        /// WatchList sends "watch list" as two words, although the member name runs them together.
        /// </summary>
        public static string WatchList = "watch list";
        public static string PrivateEvents = "private events";
        public static string Merchandise = "merchandise";
    }
}
