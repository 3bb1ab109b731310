/*
 * Drives the screen where a member pauses the membership: it loads the price, pause length and
 * next billing date from the subscriptions client, plus the credit count from the account summary,
 * and turns them into display strings. The backing fields are toolkit-generated observable
 * properties, and each one also raises change for the text properties built from it, so the bound
 * labels refresh when LoadData assigns them. Initialize records the screen and then runs LoadData;
 * the try-again command reruns the same load after a failure. The pause command sends the pause
 * action, then on success refreshes the account, broadcasts a membership-changed message, switches
 * to the Rewards tab and closes.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Framework.Enums.Subscriptions;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class SubscriptionPauseViewModel : TalvabexViewModel
    {
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(PauseDirections))]
        private decimal _chargeAmount;

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(PauseDurationMessage))]
        private int _pauseDuration;

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(PauseDateFormatted))]
        private DateTime _pauseDate;

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(NextBillingDateFormatted))]
        private DateTime _nextBillingDate;

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(ShowCreditsSection))]
        [NotifyPropertyChangedFor(nameof(CreditsDetail))]
        private int _totalCredits;

        public string PauseTitle => "Pause Your Movie Club Membership";

        /// <summary>
        /// {ChargeAmount:C} formats with the current culture's currency, so a price of 9.99 in a US
        /// culture shows as $9.99.
        /// </summary>
        public string PauseDirections =>
            $"Pause your membership to keep your credits from expiring. Unpause at any time to start saving. When you resume your membership, you will be charged {ChargeAmount:C} plus tax.";

        public string PauseDetailTitle => "Pause Duration";

        /// <summary>
        /// 1 gives "1 Month"; 0, 2 and 3 take the plural, as in "3 Months".
        /// </summary>
        public string PauseDurationMessage =>
            PauseDuration == 1
                ? $"{PauseDuration} Month"
                : $"{PauseDuration} Months";

        public string PauseDateFormatted => PauseDate.ToString("MMMM d, yyyy");

        public string NextBillingDateFormatted => _nextBillingDate.ToString("MMMM dd, yyyy");

        /// <summary>
        /// Zero or a negative count hides the credits section.
        /// </summary>
        public bool ShowCreditsSection => TotalCredits > 0;

        public string CreditsDetailTitle => "Your Movie Club Credits";

        /// <summary>
        /// Same singular rule as the duration text: 1 reads "credit", any other count reads
        /// "credits".
        /// </summary>
        public string CreditsDetail =>
            TotalCredits == 1
                ? $"You have {TotalCredits} credit. If you pause your membership your credit will not expire."
                : $"You have {TotalCredits} credits. If you pause your membership your credits will not expire.";

        public SubscriptionPauseViewModel(ILifetimeScope scope) : base(scope)
        {
            // The retry command reruns LoadData itself, so a retry repeats both service calls from
            // the start.
            TryAgainCommand = SetupAsyncCommand(LoadData);
            TryAgainHeaderText = DefaultTryAgainHeaderText;
            TryAgainHelpText = DefaultTryAgainMessageText;
            AutoTrackTealiumPageView = true;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            Analytics.MeasureScreen(AnalyticsScreenNames.SubscriptionPause);
            await LoadData();
        }

        private async Task LoadData()
        {
            try
            {
                // Hides any earlier retry view before loading so a new attempt starts from a clean
                // state.
                ShowTryAgain = false;
                IsBusy = true;
                ShowProgress();

                var scClient = new SubscriptionsClient();
                var response = await scClient.SubscriptionsMainV3(Account.Instance.Customer.Id);

                ChargeAmount = response.Data.MovieClubPrice;
                // PauseDuration has to be assigned before the next line, which reads it; the
                // reverse order would add the previous (initially zero) duration.
                PauseDuration = response.Data.PauseDuration;
                PauseDate = response.Data.NextBillingDate;
                // The resume date is the next billing date plus the pause length; AddMonths clamps
                // to the month's end, so a billing day of 31 with one month added into a 30-day
                // month lands on the 30th.
                NextBillingDate = response.Data.NextBillingDate.AddMonths(PauseDuration);

                await Account.Instance.RefreshAccountSummary(false);
                // Read only after the refresh above completes, so the count reflects the refreshed
                // summary.
                TotalCredits = Account.Instance.AccountSummary.CreditsCount;

                // Set only when every call above succeeded; any exception skips it.
                IsInitialized = true;
            }
            catch (Exception e)
            {
                HandleException(e, "Error Loading Data", false);
                // Reveals the retry view whose texts and command the constructor set up.
                ShowTryAgain = true;
            }
            finally
            {
                // Runs on success and failure alike, so the busy flag and progress overlay never
                // stay on.
                IsBusy = false;
                DismissProgress();
            }
        }

        [RelayCommand]
        private async Task PauseMembership()
        {
            try
            {
                ShowProgress();
                var scClient = new SubscriptionsClient();
                // Sends the pause action for the logged-in customer; the outcome is read from
                // result.Data.Success rather than from an exception.
                var result = await scClient.ChangeMembership(Account.Instance.Customer.Id, Lanrovo.Framework.Enums.Subscriptions.Action.Pause);
                if (result.Data.Success)
                {
                    await Account.Instance.RefreshAccountSummary(false);
                    // The false flag is the same value the cancel screen sends after a pause,
                    // while a completed plan change sends true.
                    WeakReferenceMessenger.Default.Send(new SubscriptionMembershipChangedMessage(false));
                    SetActiveTab(MainPageTab.Rewards);
                    await Close();
                }
                else
                {
                    DismissProgress();
                    // A refused pause keeps this screen open so the member can try again or
                    // cancel.
                    ShowAlert("Error", "Error Pausing Membership.", "OK");
                }
            }
            catch (Exception e)
            {
                DismissProgress();
                HandleException(e, "Error", false);
            }
            finally
            {
                DismissProgress();
            }
        }

        [RelayCommand]
        private async Task CancelPauseMembership()
        {
            await Close();
        }
    }
}
