/*
 * Drives a gift card screen that switches among a sign-in prompt, an empty state with an add
 * panel, and the signed-in customer's card list, plus buy-gift-card content in NoGifting mode.
 * Prepare sets the mode that LoadData later reads to decide whether to fetch buy content.
 * Initialize registers messenger handlers and loads data. Login changes, add messages and update
 * messages then reload or patch the list. Stop unhooks the login event and the messenger.
 */
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Messages;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class YourGiftCardsViewModel : TalvabexViewModel<YourGiftCardsViewModel.Parameters>
    {
        /// <summary>
        /// Replaced wholesale by LoadYourGiftCards, but appended to in place by OnGiftCardAdd.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<Web.Umbraco.Mobile.ApiModels.GiftCard> _giftCards;
        /// <summary>
        /// Prepare writes this backing field directly, so no change notification is raised for that
        /// assignment.
        /// </summary>
        [ObservableProperty]
        private GiftCardMode _giftCardMode;

        [ObservableProperty]
        private SignedOutUserViewModel _signedOutUserViewModel;

        /// <summary>
        /// The Show flags are computed, not stored, so changes are announced by
        /// NotifyGiftCardCountChanged, OnLoginStateChanged or RaiseAllPropertiesChanged.
        /// </summary>
        public bool ShowGiftCardsList => Account.Instance.IsLoggedIn && GiftCards.Count > 0;
        /// <summary>
        /// The loaded flag keeps the empty state hidden until a fetch succeeds; for example, logged
        /// in with 0 cards before any load gives false.
        /// </summary>
        public bool ShowEmptyList => Account.Instance.IsLoggedIn && GiftCards.Count == 0 && _yourGiftCardsLoaded;
        public bool ShowSigninView => !Account.Instance.IsLoggedIn;
        /// <summary>
        /// Signed out gives true, and logged in with 2 cards gives true, but logged in with none
        /// gives false.
        /// </summary>
        public bool ShowYourGiftCardsTitle => ShowSigninView || ShowGiftCardsList;
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(ShowBuyGiftCardContent))]
        private Web.Umbraco.Mobile.ApiModels.GiftCardContent _buyGiftCardContent;
        /// <summary>
        /// Requires NoGifting mode and non-null content text; login state plays no part.
        /// </summary>
        public bool ShowBuyGiftCardContent => 
            GiftCardMode == GiftCardMode.NoGifting && 
            BuyGiftCardContent != null && 
            BuyGiftCardContent.Content != null;

        /// <summary>
        /// Only ever set to true, after a successful card fetch.
        /// </summary>
        bool _yourGiftCardsLoaded;

        [ObservableProperty]
        private bool _showAddGiftCardPanel;

        public string SignInMessage => "Sign in or register to add gift cards. Use your gift cards in online purchases, as well as at the theatre box office and concession stand.";
        public string Directions => "Add your Lanrovo Gift Card to your account, for use in online ticket purchases, as well as at the theatre box office and concession stand.";

        public RegisterGiftCardViewModel RegisterGiftCardVM { get; private set; }

        public YourGiftCardsViewModel(Autofac.ILifetimeScope scope)
            : base(scope)
        {
            RegisterGiftCardVM = new RegisterGiftCardViewModel(Scope);
            RegisterGiftCardCommand = SetupAsyncCommand(RegisterGiftCardHandler);
            ToggleAddGiftCardCommand = SetupCommand(ToggleAddGiftCardHandler);
            BuyGiftCardCommand = SetupAsyncCommand(BuyGiftCardHandler);
            CheckGiftCardBalanceCommand = SetupAsyncCommand(CheckGiftCardBalanceHandler, true);
            Account.Instance.LoginStateChanged += OnLoginStateChanged;
            GiftCards = new ObservableCollection<Web.Umbraco.Mobile.ApiModels.GiftCard>();
            MakeThreadSafe(GiftCards);
        }

        /// <summary>
        /// Raises the sign-in dependent flags before any reload so the view switches at once. On
        /// sign-out no reload happens, and old cards stay in GiftCards but are hidden because every
        /// list flag checks IsLoggedIn.
        /// </summary>
        async void OnLoginStateChanged(object sender, LoginStateChangedArgs e)
        {
            RaisePropertyChanged(nameof(ShowSigninView));
            RaisePropertyChanged(nameof(ShowBuyGiftCardContent));
            RaisePropertyChanged(nameof(ShowYourGiftCardsTitle));
            NotifyGiftCardCountChanged();
            if (Account.Instance.IsLoggedIn)
            {
                var b = new Dictionary<string, string>{ { "Action", "Sign In|Gift Card Sign In" } };
                Analytics.MeasureEvent(Services.AnalyticsActions.ClickedEvent, b, false);

                await LoadData();
            }
        }

        /// <summary>
        /// Creates SignedOutUserViewModel before LoadData so it exists once the first properties
        /// are raised.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            WeakReferenceMessenger.Default.Register<GiftCardAddMessage>(this, OnGiftCardAdd);
            WeakReferenceMessenger.Default.Register<GiftCardUpdateMessage>(this, OnGiftCardChanged);
            SignedOutUserViewModel = new SignedOutUserViewModel(Scope);
            await LoadData();
        }

        public override void Prepare(Parameters parameter)
        {
            // A null parameter or null Mode falls back to NoGifting, which also picks the "Gifts"
            // title.
            _giftCardMode = parameter?.Mode ?? GiftCardMode.NoGifting;

            if (GiftCardMode == GiftCardMode.NoGifting)
            {
                Title = "Gifts";
                InAppMessagePageName = "GiftCards";
            }
            else
            {
                Title = "Your Gift Cards";
                InAppMessagePageName = "YourGiftCards";
            }
        }

        private async void OnGiftCardChanged(object r, GiftCardUpdateMessage message)
        {
            // Passes false so the customer client bypasses its cache and picks up the updated card
            // data.
            await LoadYourGiftCards(false);
            RaisePropertyChanged(nameof(GiftCards));
        }

        /// <summary>
        /// Order matters: the panel is hidden first, buy content is fetched only in NoGifting mode,
        /// and cards are fetched only when logged in. The panel then opens only for the empty
        /// state. For example, logged in with a fetch returning 0 cards makes ShowEmptyList true,
        /// so the panel shows; a failed first fetch leaves it hidden.
        /// </summary>
        public async Task LoadData() 
        {
            ShowAddGiftCardPanel = false;
            if (GiftCardMode == GiftCardMode.NoGifting)
                await LoadBuyGiftCardContent();

            if(Account.Instance.IsLoggedIn)
                await LoadYourGiftCards();

            if (ShowEmptyList && !ShowSigninView)
                ShowAddGiftCardPanel = true;
            else
                ShowAddGiftCardPanel = false;

            // Also refreshes the computed Show flags, which have no backing fields.
            RaiseAllPropertiesChanged();
        }

        private async Task LoadBuyGiftCardContent()
        {
            try
            {
                var client = new Web.Umbraco.Mobile.ApiClients.MobileClient() { };
                var response = await client.GetGiftCardPageContentAsync();
                // A null response leaves the current content unchanged; only an exception falls
                // back to the default content.
                if (response != null)
                {
                    BuyGiftCardContent = response.Data;
                }
            }
            catch (Exception exc)
            {
                MobileApp.Instance.LogException(exc);
                SetupDefaultBuyGiftCardContent();
            }

        }

        /// <summary>
        /// The default has non-null Content, so ShowBuyGiftCardContent becomes true in NoGifting
        /// mode even after a failed fetch.
        /// </summary>
        private void SetupDefaultBuyGiftCardContent()
        {
            BuyGiftCardContent = new Web.Umbraco.Mobile.ApiModels.GiftCardContent();
            BuyGiftCardContent.Title = "Give The Gift of Movies";
            BuyGiftCardContent.Content = "Say thank you for being an amazing employee, show a client your appreciation, or Happy Birthday to a friend or family member. Buy Lanrovo Gift Cards in bulk so you always have a gift on hand. A Lanrovo Gift Card may also be used to purchase food, drinks, or merchandise in addition to movie tickets. Available in plastic or eGfit Card options. Redeem in theatre or online. No fees, no expiration.";
            BuyGiftCardContent.ImageUrl = App.Current.NamedResources.rewardStillPlaceholder;
        }

        /// <summary>
        /// Adds the registered card locally without refetching; going from 0 to 1 card flips
        /// ShowEmptyList off and ShowGiftCardsList on.
        /// </summary>
        private void OnGiftCardAdd(object r, GiftCardAddMessage message)
        {
            GiftCards.Add(message.RegisteredGiftCard);
            RegisterGiftCardVM.ClearFields();
            ShowAddGiftCardPanel = false;
            NotifyGiftCardCountChanged();
        }

        public override void Stop()
        {
            base.Stop();
            Account.Instance.LoginStateChanged -= OnLoginStateChanged;
            WeakReferenceMessenger.Default.UnregisterAll(this);

            // Null-conditional because Stop may run on a partly built instance.
            RegisterGiftCardVM?.Stop();
        }

        private async Task LoadYourGiftCards(bool useCache = true)
        {
            try
            {
                // Any exception, including one from reading the customer Id, is caught below,
                // which keeps the previous list and loaded flag.
                var client = new Web.Umbraco.Mobile.ApiClients.CustomerClient() { UseCaching = useCache };
                var response = await client.GiftCardsAsync(Account.Instance.Customer.Id);
                var cards = new ObservableCollection<Web.Umbraco.Mobile.ApiModels.GiftCard>(response.Data);
                // Setting null and then the new collection raises a GiftCards change for each
                // assignment.
                GiftCards = null;
                GiftCards = cards;
                // Re-applied because the collection prepared in the constructor has just been
                // replaced.
                MakeThreadSafe(GiftCards);

                _yourGiftCardsLoaded = true;
                NotifyGiftCardCountChanged();
            }
            catch (Exception exc)
            {
                MobileApp.Instance.LogException(exc);
            }
        }

        public ICommand ToggleAddGiftCardCommand { get; private set; }
        private void ToggleAddGiftCardHandler() 
        {
            // Does nothing unless the list is visible; the empty state keeps the panel open
            // through LoadData instead.
            if(ShowGiftCardsList)
            {
                // Fields are cleared on every toggle, open or close.
                RegisterGiftCardVM.ClearFields();
                ShowAddGiftCardPanel = !ShowAddGiftCardPanel;
            }
        }

        public ICommand RegisterGiftCardCommand { get; private set; }
        private Task RegisterGiftCardHandler() 
        {
            return Navigate<RegisterGiftCardViewModel>(true);
        }

        public ICommand BuyGiftCardCommand { get; private set; }
        private async Task BuyGiftCardHandler()
        {
            // Silently does nothing when no purchase URL is configured.
            if (!string.IsNullOrEmpty(GiftCardsPurchaseURL))
                await Browser.OpenAsync(GiftCardsPurchaseURL, BrowserLaunchMode.External);
        }

        public ICommand CheckGiftCardBalanceCommand { get; private set; }
        private async Task CheckGiftCardBalanceHandler()
        {
            // Offline mode skips analytics and shows an alert instead of opening the browser.
            if (MobileApp.Instance.Mode == MobileAppMode.Online)
            {
                TrackNavigationClick(Services.AnalyticsScreenNames.More, Services.AnalyticsScreenNames.GuestServices, Services.AnalyticsScreenNames.GiftCardBalance);

                var giftCardVisitURL = MobileApp.Instance.Settings.GiftCardBalanceURL;
                if (!string.IsNullOrEmpty(giftCardVisitURL))
                    await Browser.OpenAsync(giftCardVisitURL, BrowserLaunchMode.External);
                else
                    ShowAlert("Error", "Unable to open Gift Card Balance process. Navigation is undefined.", "OK");
            }
            else
            {
                ShowAlert("Offline", "You must be online to access Gift Card Balance.", "OK");
            }
        }

        /// <summary>
        /// Read from settings on each use, so a settings change takes effect on the next tap.
        /// </summary>
        private string GiftCardsPurchaseURL => MobileApp.Instance.Settings.GiftCardsPurchaseURL;

        /// <summary>
        /// Raises only the count-based flags; sign-in and title flags are raised elsewhere.
        /// </summary>
        private void NotifyGiftCardCountChanged()
        {
            RaisePropertyChanged(nameof(ShowGiftCardsList));
            RaisePropertyChanged(nameof(ShowEmptyList));
        }
        /// <summary>
        /// Passed to Prepare; only Mode is read, and a null instance means NoGifting.
        /// </summary>
        public class Parameters 
        {
            public GiftCardMode Mode { get; set; }
        }
    }
}
