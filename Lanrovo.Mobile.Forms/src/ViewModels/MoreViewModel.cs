using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Framework.Enums.Loyalty;
using Xamarin.Essentials;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// The More tab: account, tickets and food, gift cards, notifications, guest services, the
    /// legal pages, settings and sign-out.
    /// </summary>
    public class MoreViewModel : TalvabexViewModel
    {
        public MoreViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "More";

            SignInCommand = SetupAsyncCommand(() => Navigate<SignInViewModel, SignInViewModel.Parameter>(new SignInViewModel.Parameter()));
            RegisterCommand = SetupAsyncCommand(() => Navigate<RegisterViewModel, RegisterViewModel.Parameters>(new RegisterViewModel.Parameters()));
            ShowYourRewardsCommand = SetupAsyncCommand(ShowYourRewardsHandler);
            ShowYourAccountCommand = SetupAsyncCommand(() => SignedIn(MustBeLoggedInPages.None, () => Navigate<YourAccountViewModel>()));
            ShowYourTicketsCommand = SetupAsyncCommand(() => Navigate<TransactionsViewModel, TransactionsViewModel.Parameters>(
                new TransactionsViewModel.Parameters { DisplayFilter = TransactionsViewModel.DisplayFilter.UpcomingTickets }));
            OrderConcessionsCommand = SetupAsyncCommand(() => NavigateModal<BuyConcessionsPurchaseViewModel, BuyConcessionsPurchaseViewModel.Parameters>(
                new BuyConcessionsPurchaseViewModel.Parameters { TheaterId = MobileApp.Instance.SelectedTheater.Id, ShowtimeId = -1 }));
            ShowMerchandiseCommand = SetupAsyncCommand(() => OpenBrowser(MobileApp.Instance.Settings.MerchandiseURL));
            ShowWatchListCommand = SetupAsyncCommand(() => SignedIn(MustBeLoggedInPages.YourAccountWatchList, () => Navigate<WatchListViewModel>()));
            ShowGiftCardsCommand = SetupAsyncCommand(() => Navigate<YourGiftCardsViewModel, YourGiftCardsViewModel.Parameters>(new YourGiftCardsViewModel.Parameters()));
            ShowPrivateEventsCommand = SetupAsyncCommand(() => OpenBrowser(MobileApp.Instance.Settings.PrivateEventsURL));
            ShowNotificationsCommand = SetupAsyncCommand(() => Navigate<NotificationsViewModel>());
            ShowRefundCommand = SetupAsyncCommand(() => Navigate<RefundTicketsViewModel, RefundTicketsViewModel.Parameters>(
                new RefundTicketsViewModel.Parameters { WebViewUrl = MobileApp.Instance.Settings.RefundTicketsURL }));
            ShowGiftCardBalanceCommand = SetupAsyncCommand(() => OpenBrowser(MobileApp.Instance.Settings.GiftCardBalanceURL));
            ShowGuestServiceOptionsCommand = SetupAsyncCommand(() => OpenBrowser(MobileApp.Instance.Settings.GuestServiceOptionsUrl));
            ShowDontSellMyInfoCommand = SetupAsyncCommand(() => ShowWebPage("Do Not Sell My Info", MobileApp.Instance.Settings.DontSellMyPersonalInfoUrl));
            ShowTermsAndConditionsCommand = SetupAsyncCommand(() => ShowWebPage("Terms & Conditions", MobileApp.Instance.Settings.TermsUrl));
            ShowPrivacyPolicyCommand = SetupAsyncCommand(() => ShowWebPage("Privacy Policy", MobileApp.Instance.Settings.PrivacyPolicyUrl));
            ShowMpaaRatingCommand = SetupAsyncCommand(() => ShowWebPage("MPAA Ratings", MobileApp.Instance.Settings.MppaUrl));
            ShowAboutAppCommand = SetupAsyncCommand(() => Navigate<AboutAppViewModel>());
            ShowFaqsCommand = SetupAsyncCommand(() => Navigate<FAQListViewModel, FAQListViewModel.Parameters>(new FAQListViewModel.Parameters()));
            ShowContactCommand = SetupAsyncCommand(() => Navigate<ContactUsViewModel>());
            ShowTestingCommand = SetupAsyncCommand(() => Navigate<TestingViewModel>());
            ShowSettingsCommand = SetupCommand(AppInfo.ShowSettingsUI);
            ShowThemeSettingsCommand = SetupAsyncCommand(() => Navigate<ThemeSettingViewModel>());
            SignOutCommand = SetupCommand(() => Account.Instance.Logout());
        }

        public override Task Initialize()
        {
            Account.Instance.LoginStateChanged += LoginStateChanged;
            App.Current.SelectedThemeChanged += SelectedThemeChanged;
            NotificationsMgr.Instance.NotificationCountsChanged += NotificationCountsChanged;
            MobileApp.Instance.SelectedTheaterChanged += SelectedTheaterChanged;
            return base.Initialize();
        }

        public override void Stop()
        {
            base.Stop();
            Account.Instance.LoginStateChanged -= LoginStateChanged;
            App.Current.SelectedThemeChanged -= SelectedThemeChanged;
            NotificationsMgr.Instance.NotificationCountsChanged -= NotificationCountsChanged;
            MobileApp.Instance.SelectedTheaterChanged -= SelectedTheaterChanged;
        }

        private void LoginStateChanged(object sender, LoginStateChangedArgs e) => RaiseAllPropertiesChanged();

        private void SelectedThemeChanged(object sender, AppTheme e) => RaisePropertyChanged(nameof(DarkThemeOnCaption));

        private void NotificationCountsChanged(object sender, NotificationCounts e) => RaisePropertyChanged(nameof(ShowNotificationsBadge));

        private void SelectedTheaterChanged(object sender, SelectedTheaterChangedArgs e) => RaisePropertyChanged(nameof(FoodAndDrinkVisible));

        #region State
        public bool IsSignedIn => Account.Instance.IsLoggedIn;

        public bool WatchListVisible => IsSignedIn && MobileApp.Instance.Settings.WatchListActive;

        public bool FoodAndDrinkVisible => MobileApp.Instance.Settings.EnableSIAT && MobileApp.Instance.SelectedTheaterConcessionsEnabled;

        public bool ShowTestingMenuItem => MobileApp.Instance.AppEnvironment?.IsReleaseMode == false;

        public bool ShowNotificationsBadge => NotificationsMgr.Instance.GetNotifications().Any(x => !x.Viewed.HasValue);

        /// <summary>
        /// "System" while the app follows the device's setting.
        /// </summary>
        public string DarkThemeOnCaption => Settings.DarkThemeOn switch
        {
            null => "System",
            true => "On",
            false => "Off"
        };
        #endregion

        #region Commands
        public ICommand SignInCommand { get; }
        public ICommand RegisterCommand { get; }
        public ICommand ShowYourRewardsCommand { get; }
        public ICommand ShowYourAccountCommand { get; }
        public ICommand ShowYourTicketsCommand { get; }
        public ICommand OrderConcessionsCommand { get; }
        public ICommand ShowMerchandiseCommand { get; }
        public ICommand ShowWatchListCommand { get; }
        public ICommand ShowGiftCardsCommand { get; }
        public ICommand ShowPrivateEventsCommand { get; }
        public ICommand ShowNotificationsCommand { get; }
        public ICommand ShowRefundCommand { get; }
        public ICommand ShowGiftCardBalanceCommand { get; }
        public ICommand ShowGuestServiceOptionsCommand { get; }
        public ICommand ShowDontSellMyInfoCommand { get; }
        public ICommand ShowTermsAndConditionsCommand { get; }
        public ICommand ShowPrivacyPolicyCommand { get; }
        public ICommand ShowMpaaRatingCommand { get; }
        public ICommand ShowAboutAppCommand { get; }
        public ICommand ShowFaqsCommand { get; }
        public ICommand ShowContactCommand { get; }
        public ICommand ShowTestingCommand { get; }
        public ICommand ShowSettingsCommand { get; }
        public ICommand ShowThemeSettingsCommand { get; }
        public ICommand SignOutCommand { get; }

        /// <summary>
        /// A redeemed reward opens the customer's rewards; without one, the page that says so.
        /// </summary>
        private Task ShowYourRewardsHandler() => SignedIn(MustBeLoggedInPages.Loyalty, () =>
            Account.Instance.AccountSummary?.RedeemedRewardsCount > 0
                ? Navigate<LoyaltyRewardsViewModel, LoyaltyRewardsViewModel.Parameters>(new LoyaltyRewardsViewModel.Parameters { Mode = Mode.MyRewards })
                : Navigate<NoRewardsViewModel>());

        /// <summary>
        /// Runs the action for a signed-in customer; a guest is sent to sign in first.
        /// </summary>
        private Task SignedIn(MustBeLoggedInPages requestedBy, Func<Task> action) => Account.Instance.IsLoggedIn
            ? action()
            : Navigate<SignInViewModel, SignInViewModel.Parameter>(new SignInViewModel.Parameter { RequestedBy = requestedBy });

        private Task ShowWebPage(string title, string url) => Navigate<AboutDetailViewModel, AboutDetailViewModel.Parameters>(
            new AboutDetailViewModel.Parameters { AboutTitle = title, AboutUrl = url });

        private async Task OpenBrowser(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                ShowAlert("Error", "Navigation is undefined");
                return;
            }
            await Browser.OpenAsync(url, BrowserLaunchMode.External);
        }
        #endregion
    }
}
