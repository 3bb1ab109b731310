/*
 * Backs the screen shown after a subscription purchase. Prepare seeds the confirmation from a JSON
 * payload, or with an empty SubscriptionConfirmation, and stores whether to fetch it. Initialize
 * then either calls LoadData, which replaces it with the service result, or marks the screen ready
 * straight away. Most display properties read through the SubscriptionConfirmation cast, and
 * several dereference it without a null check, so they depend on Prepare having run. The action
 * command sends signed-out users to sign-in and signed-in users to the movies tab, then closes the
 * screen.
 */
using Autofac;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Teal;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using CommunityToolkit.Mvvm.DependencyInjection;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class SubscriptionConfirmationViewModel : PurchaseConfirmationViewModel, ITalvabexViewModel<SubscriptionConfirmationViewModel.Parameters>
    {
        #region Properties

        /// <summary>
        /// The `as` cast gives null when PurchaseConfirmation is null or is some other confirmation
        /// type. Members using ?. handle that case, but NextBillingDate, the discount dates and
        /// IsPromoCode throw.
        /// </summary>
        public SubscriptionConfirmation SubscriptionConfirmation => PurchaseConfirmation as SubscriptionConfirmation;
        /// <summary>
        /// Shown only when the setting is on and the tax is nonzero. A null confirmation counts
        /// as zero.
        /// </summary>
        public bool ShowTax => MobileApp.Instance.Settings.ShowTax ? (SubscriptionConfirmation?.Tax ?? 0) != 0 : false;
        /// <summary>
        /// Set by Prepare and passed to LoadData during Initialize.
        /// </summary>
        private long ConfirmationId { get; set; }
        /// <summary>
        /// Chooses in Initialize between fetching from the service and keeping the confirmation
        /// Prepare built.
        /// </summary>
        private bool LoadDataFromService { get; set; }
        public bool LaunchedFromSignUp { get; set; }
        /// <summary>
        /// In a custom format, "/" stands for the current culture's date separator, so the output
        /// is not always slash-separated.
        /// </summary>
        public string NextBillingDate => SubscriptionConfirmation.NextBillingDate.ToString("MM/dd/yyyy");
        public string WelcomeTitle => "Thank you for your purchase";
        public string WelcomeDescription => "Your purchase has been saved to your account and an email confirmation has been sent to the email address used to make the purchase.";
        public string MembershipLabel
        {
            get
            {
                // Fallback for when no confirmation is present; otherwise the confirmation builds
                // its own label from the program name.
                var label = $"{ProgramName} Membership";

                if (SubscriptionConfirmation is not null)
                    label = SubscriptionConfirmation.MembershipLabel(ProgramName);

                return label;
            }
        }
        public string RecurringPaymentMessage => $"Your next billing date is {NextBillingDate}. You may update your payment method or cancel your membership at any time through your account. Changes to your membership will go into effect at the end of your current membership term.";
        public bool IsSignedIn => Account.Instance.IsLoggedIn;
        public bool ShowSignInButton => !IsSignedIn;
        public bool ShowBrowseMoviesButton => IsSignedIn;
        public string ActionButtonTitle
        {
            get
            {
                // Mirrors ShowSignInButton and ShowBrowseMoviesButton. All three read the login
                // state live, so bindings see a change only when property change is raised, for
                // example by RaiseAllPropertiesChanged in LoadData.
                if (Account.Instance.IsLoggedIn)
                    return "BROWSE MOVIES";
                else
                    return "SIGN IN";
            }
        }
        public string DiscountDescription => SubscriptionConfirmation?.DiscountDescription;
        public string DiscountDetailMessage => SubscriptionConfirmation?.DiscountDetailMessage;
        public DateTime DiscountPeriodStartDate => SubscriptionConfirmation.DiscountPeriodStartDate;
        public DateTime DiscountPeriodEndDate => SubscriptionConfirmation.DiscountPeriodEndtDate;
        /// <summary>
        /// With a null confirmation the interpolated part is null and the result is just "$".
        /// Otherwise the tax gets two decimals, so a tax of 1.5 shows as "$1.50".
        /// </summary>
        public string TaxAmount => $"$" + SubscriptionConfirmation?.Tax.ToString("F2");
        public string TaxDescription => SubscriptionConfirmation?.TaxDescription;
        public string DiscountPeriodRangeText
        {
            get
            {
                // DateTime.MinValue is the default for an unset DateTime. If either end of the
                // discount period is unset, no range text is shown.
                if (DiscountPeriodStartDate > DateTime.MinValue && DiscountPeriodEndDate > DateTime.MinValue)
                    return $"{DiscountPeriodStartDate.ToString("MMMM dd, yyyy")} - {DiscountPeriodEndDate.ToString("MMMM dd, yyyy")}";
                return string.Empty;
            }
        }
        public bool IsPromoCode => SubscriptionConfirmation.IsPromoCode;

        #endregion

        #region Constructors

        public SubscriptionConfirmationViewModel(ILifetimeScope scope) : base(scope)
        {
            ActionSelected = SetupAsyncCommand(ActionSelectedHandler, true);
            TaxInfoCommand = SetupCommand(TaxInfoHandler);
            Title = "Confirmation";
        }

        #endregion

        #region Methods

        /// <summary>
        /// Must run before Initialize. It guarantees PurchaseConfirmation is non-null even when no
        /// JSON is passed, so the direct dereferences have an object to read.
        /// </summary>
        public void Prepare(Parameters parameters)
        {
            ConfirmationId = parameters.ConfirmationId;
            LoadDataFromService = parameters.LoadDataFromService;
            LaunchedFromSignUp = parameters.LaunchedFromSignUp;

            //Just in case there's no service call to be made on this.
            if (!string.IsNullOrWhiteSpace(parameters.SubscriptionConfirmationJson))
                PurchaseConfirmation = JsonConvert.DeserializeObject<SubscriptionConfirmation>(parameters.SubscriptionConfirmationJson);
            else
                PurchaseConfirmation = new SubscriptionConfirmation();
        }

        /// <summary>
        /// IsInitialized is cleared after base.Initialize. It is set again either here, when no
        /// fetch is needed, or inside LoadData when the fetch succeeds. MembershipLabel is raised
        /// at the end because it depends on the confirmation that may just have been replaced.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            IsInitialized = false;

            if (LoadDataFromService)
                await LoadData(ConfirmationId);
            else
                IsInitialized = true;

            RaisePropertyChanged(nameof(MembershipLabel));
        }

        public async Task LoadData(long confirmationId)
        {
            try
            {
                ShowProgress();
                IsInitialized = false;
                IsBusy = true;
                ServiceCallException = null;

                // Caching is turned off so the confirmation is always fetched fresh for this id.
                var response = await new SubscriptionsClient { UseCaching = false }.SubscriptionsConfirmation(confirmationId);
                // When the response or its Data is null, the confirmation seeded by Prepare is
                // kept and the screen is still marked initialized below.
                if (response?.Data != null)
                {
                    PurchaseConfirmation = response.Data;

                    // Prepares the Tealium data layer with a one-day expiry before any event is
                    // tracked.
                    TealiumService.InitializeDataLayer(Tealium.Expiry.ONE_DAY);

                    //The SubscriptionConfirmation was launched from points sign up (program -> movie -> tickets -> qa -> confirmation) and confirmation
                    //must be tracked as purchase on plm.
                    if (LaunchedFromSignUp)
                    {
                        var eventDic = TealiumConfirmationsHelper.GetSubscriptionsConfirmationPageEvents(response?.Data);

                        //Track to Tealium
                        TealiumService.TrackViewEvent("purchase", eventDic);
                    }
                }

                // Only reached if the call did not throw. After an exception, IsInitialized stays
                // false and HandleException records the error.
                IsInitialized = true;
            }
            catch (Exception exc)
            {
                HandleException(exc, "Error Loading Subscription Confirmation Data");
            }
            finally
            {
                // Always runs. It clears the busy flag, raises every property so bindings pick up
                // the new confirmation and login state, and dismisses the progress indicator shown
                // at the start.
                IsBusy = false;
                RaiseAllPropertiesChanged();
                DismissProgress();
            }
        }

        #endregion

        #region Commands

        public ICommand ActionSelected { get; protected set; }
        /// <summary>
        /// The screen closes in both branches, after the navigation to sign-in has been awaited or
        /// after the tab has been switched.
        /// </summary>
        private async Task ActionSelectedHandler()
        {
            if (!Account.Instance.IsLoggedIn)
                await Navigate<SignInViewModel, SignInViewModel.Parameter>(new SignInViewModel.Parameter { RequestedBy = MustBeLoggedInPages.Subscriptions }, true);
            else
                SetActiveTab(MainPageTab.Movies);

            await Close();
        }

        public ICommand TaxInfoCommand { get; protected set; }
        private void TaxInfoHandler()
        {
            ShowAlert("", TaxDescription, "OK");
        }

        #endregion

        #region Helper/UI

        /// <summary>
        /// Fills the screen with a fixed sample confirmation for the given id instead of calling
        /// the service. It follows the same busy and initialized sequence as LoadData but shows no
        /// progress indicator.
        /// </summary>
        public void LoadMockData(long confirmationId)
        {
            try
            {
                IsInitialized = false;
                IsBusy = true;
                ServiceCallException = null;
                PurchaseConfirmation = new SubscriptionConfirmation
                {
                    MembershipDescription = "1 movie ticket every month.",
                    TransactionDate = DateTime.Today,
                    NextBillingDate = DateTime.Today.AddMonths(1),
                    Amount = 8.99M,
                    Confirmation = confirmationId,
                    Payments = new List<Payment>
                                    {
                                        new Payment { Amount = 8.99M, PaymentType = "Visa", CardNumber = "XXXXXXXXXXXX1111" }
                                    },
                    LoyaltyConfirmation = new LoyaltyConfirmation
                    {
                        TotalMessage = "You earned 200 points.",
                        LoyaltyResultMessages = new List<LoyaltyResultMessage>
                        {
                            new LoyaltyResultMessage
                            {
                                Message = "You earned 200 points.",
                                Caption = "200 points for joining Subscriptions."
                            }
                        }
                    }
                };
                IsInitialized = true;
            }
            catch (Exception exc)
            {
                HandleException(exc, "Error Loading Subscription Confirmation Data");
            }
            finally
            {
                IsBusy = false;
                RaiseAllPropertiesChanged();
            }
        }
        /// <summary>
        /// "C" formats with the current culture's currency symbol, unlike TaxAmount's fixed "$". A
        /// null confirmation yields an empty string.
        /// </summary>
        public string MembershipPriceString => SubscriptionConfirmation?.MembershipPrice.ToString("C") ?? string.Empty;
        #endregion

        /// <summary>
        /// The defaults mean no service fetch, no sign-up tracking and no JSON. Passing them
        /// unchanged leaves the screen showing an empty SubscriptionConfirmation.
        /// </summary>
        public class Parameters
        {
            public long ConfirmationId { get; set; }
            public bool LoadDataFromService { get; set; }
            public bool LaunchedFromSignUp { get; set; }
            public string SubscriptionConfirmationJson { get; set; }

            public Parameters()
            {
                ConfirmationId = -1;
                LoadDataFromService = false;
                LaunchedFromSignUp = false;
            }
        }
    }
}
