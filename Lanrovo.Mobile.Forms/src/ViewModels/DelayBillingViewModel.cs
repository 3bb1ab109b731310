/*
 * Shows the offer to delay Movie Club billing and carries it out. Prepare must run before
 * Initialize: it stores the SubscriptionsMainViewModel that LoadData reads the price and pause
 * length from, and without it both fall back to 0. LoadData then takes the pause date from the
 * account status and adds the pause length to get the next billing date. The generated change
 * notifications keep the computed strings in step with those values. The DelayBilling command
 * sends a Delay membership change. On success it refreshes the account, broadcasts a
 * membership-changed message, switches to the Rewards tab and closes the page.
 */
using Autofac;
using Lanrovo.Framework.Enums.Subscriptions;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Messages;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Views;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class DelayBillingViewModel : TalvabexViewModel, ITalvabexViewModel<DelayBillingViewModel.Parameters>, ICloseOnSignOut
    {
        public string DelayBillingTitle => "Would you like to delay billing for your Movie Club membership?";
        /// <summary>
        /// Rebuilt on every read from PauseDurationMessage and ChargeAmount. For example, 3 months
        /// at 9.99 reads "delay billing for 3 months … charged $9.99 plus tax" under a US culture,
        /// since "C" uses the current culture's currency format.
        /// </summary>
        public string DelayInstructions => $"You can delay billing for {PauseDurationMessage} and continue to use your benefits for free, but you will not receive any new credits. Your membership will automatically resume after {PauseDurationMessage} and you’ll be charged {ChargeAmount.ToString("C")} plus tax.";
        public string BillingTitle => "When will I be billed?";
        public string BillingDescription => $"Your delayed billing will be effective today and will last for {PauseDurationMessage}.";
        public string BenefitsTitle => "What happens to my benefits?";

        [ObservableProperty]
        List<String> _benefitsList = new List<string>();

        /// <summary>
        /// The extra attribute makes the generated ChargeAmount setter also raise a change for
        /// DelayInstructions, so bound text refreshes with the price.
        /// </summary>
        [ObservableProperty, NotifyPropertyChangedFor(nameof(DelayInstructions))]
        decimal _chargeAmount;

        /// <summary>
        /// One pause length feeds three strings, so each of them is listed here to be re-announced
        /// when PauseDuration changes.
        /// </summary>
        [ObservableProperty, NotifyPropertyChangedFor(nameof(PauseDurationMessage)), NotifyPropertyChangedFor(nameof(DelayInstructions)), NotifyPropertyChangedFor(nameof(BillingDescription))]
        int _pauseDuration;

        [ObservableProperty, NotifyPropertyChangedFor(nameof(PauseDateFormatted))]
        DateTime _pauseDate;

        [ObservableProperty, NotifyPropertyChangedFor(nameof(NextBillingDateFormatted))]
        DateTime _nextBillingDate;

        /// <summary>
        /// Only exactly 1 takes the singular: 1 gives "1 month", while 0 or 2 give "0 months" and
        /// "2 months".
        /// </summary>
        public string PauseDurationMessage => PauseDuration == 1 ? $"{PauseDuration} month" : $"{PauseDuration} months";
        public string PauseDateFormatted => PauseDate.ToString("MMMM d, yyyy");
        /// <summary>
        /// Reads the backing field directly. The change notification for this string comes from the
        /// generated NextBillingDate setter.
        /// </summary>
        public string NextBillingDateFormatted => _nextBillingDate.ToString("MMMM dd, yyyy");
        private SubscriptionsMainViewModel _subscriptionsMainViewModel;

        public DelayBillingViewModel(ILifetimeScope scope) : base(scope)
        {
            SetupBenefitsList();
            // Try Again reruns the same LoadData that Initialize calls.
            TryAgainCommand = SetupCommand(LoadData);
            AutoTrackTealiumPageView = true;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            
            Analytics.MeasureScreen(AnalyticsScreenNames.DelayBilling);
            LoadData();
        }

        /// <summary>
        /// A null parameter is logged, not rethrown, so navigation continues with no main view
        /// model and LoadData later shows zero values.
        /// </summary>
        public void Prepare(Parameters parameter)
        {
            try
            {
                if (parameter != null)
                {
                    _subscriptionsMainViewModel = parameter.VM;
                }
                else
                {
                    throw new Exception("DelayBillingViewModel navigated to without required Parameters");
                }
            }
            catch (Exception exc)
            {
                MobileApp.Instance.LogException(exc);
            }
        }

        void LoadData()
        {
            try
            {
                // Hides the retry button before the attempt; the catch shows it again only if
                // loading fails.
                ShowTryAgain = false;
                IsBusy = true;
                ShowProgress();

                // The null-conditional and ?? 0 let the page load even when Prepare never stored a
                // main view model.
                ChargeAmount = _subscriptionsMainViewModel?.MovieClubPrice ?? 0;
                PauseDuration = _subscriptionsMainViewModel?.PauseDuration ?? 0;

                PauseDate = Account.Instance.CustomerAcctStatus.NextBillingDate;
                // AddMonths keeps the day of month where it can and clamps otherwise. March 15
                // plus 2 gives May 15, and January 31 plus 1 gives the last day of February.
                NextBillingDate = PauseDate.AddMonths(PauseDuration);
                IsInitialized = true;
            }
            catch(Exception exc)
            {
                HandleException(exc);
                // Offers a retry, and IsInitialized stays unset because the assignment above was
                // skipped.
                ShowTryAgain = true;
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
            }
        }

        void SetupBenefitsList()
        {
            BenefitsList = new List<string>()
            {
                $"You can continue to use your benefits for Free: 20% off snacks, waived online fees and member pricing for additional tickets.",
                $"You will not receive any new credits during this time.",
                $"You can resume your membership at any time to start receiving credits again."
            };
        }

        [RelayCommand]
        async Task DelayBilling()
        {
            try
            {
                ShowProgress();

                var client = new SubscriptionsClient();

                // Asks the server to apply the Delay action to the signed-in customer's
                // membership.
                var response = await client.ChangeMembership(Account.Instance.Customer.Id, Framework.Enums.Subscriptions.Action.Delay);

                if(response.Data.Success)
                {
                    // The account summary is refreshed before the message is sent, so it is
                    // already updated when the message goes out. The page closes only after that.
                    await Account.Instance.RefreshAccountSummary(silent: false);
                    WeakReferenceMessenger.Default.Send(new SubscriptionMembershipChangedMessage(true));
                    SetActiveTab(MainPageTab.Rewards);
                    await Close();
                    return;
                }

                // Reached only when the server answers without Success. A thrown exception is only
                // logged and shows no alert.
                ShowAlert("Error", "Something went wrong.");
            }
            catch (Exception exc)
            {
                MobileApp.Instance.LogException(exc);
            }
            finally
            {
                DismissProgress();
            }
        }

        [RelayCommand]
        async Task CancelDelayBilling()
        {
            await Close();
        }

        /// <summary>
        /// Carries the caller's SubscriptionsMainViewModel into Prepare.
        /// </summary>
        public class Parameters
        {
            public SubscriptionsMainViewModel VM { get; set; }

            public Parameters(SubscriptionsMainViewModel vm)
            {
                VM = vm;
            }
        }
    }
}
