/*
 * Reviews a sweepstakes entry and submits the reward redemption. Prepare deserializes the reward
 * and entry JSON handed over by the entry screen, then raises change notifications for every
 * property so the bindings pick up the new values. Submitting calls the loyalty API. On success it
 * raises the static RewardRedeemed event, refreshes the account summary, broadcasts a
 * RewardRedeemedMessage, opens the confirmation screen and closes itself. Any other result shows
 * an alert with the server's detail text. The progress indicator and IsBusy are cleared in finally
 * on every path, including the early return after success.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Converters;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltySweepstakesReviewViewModel : LoyaltyCustomerRewardBaseViewModel<LoyaltySweepstakesReviewViewModel.Parameters>, ICloseOnSignOut
    {
        /// <summary>
        /// Created on the first read of FormattedPhone and reused for every later read.
        /// </summary>
        PhoneNumberConverter _phoneConverter;

        /// <summary>
        /// Both values are JSON strings. Prepare deserializes both, so both must be set before
        /// navigation.
        /// </summary>
        public class Parameters
        {
            public string RewardJson { get; set; }
            public string SweepstakesEntryJson { get; set; }
        }

        /// <summary>
        /// Static, so a subscriber hears about redemptions from every instance of this screen. It
        /// stays referenced until it unsubscribes, as the entry screen does in its Stop.
        /// </summary>
        public static event EventHandler<LoyaltyRedemptionResult> RewardRedeemed;

        string _resultsMessage;
        /// <summary>
        /// The setter raises a change notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public string ResultsMessage
        {
            get
            {
                return _resultsMessage;
            }

            set
            {
                _resultsMessage = value;
                RaisePropertyChanged(nameof(ResultsMessage));
            }
        }

        bool _allowRetry;
        public bool AllowRetry
        {
            get
            {
                return _allowRetry;
            }

            set
            {
                _allowRetry = value;
                RaisePropertyChanged(nameof(AllowRetry));
            }
        }


        public string Instructions
        {
            get
            {
                return "Please review your entry information and confirm that all is correct.";
            }
        }

        public CustomerSweepstakesEntry SweepstakesEntry { get; protected set; }
        /// <summary>
        /// Three lines joined with \n: first and last name separated by a space, then the formatted
        /// phone, then the email. It reads SweepstakesEntry, so it only has a value after Prepare.
        /// </summary>
        public string FormatedSweepstakesEntry
        {
            get
            {
                return SweepstakesEntry.FirstName + " " + SweepstakesEntry.LastName + "\n" + FormattedPhone + "\n" + SweepstakesEntry.Email;
            }
        }

        public string FormattedPhone
        {
            get
            {
                if (_phoneConverter == null)
                {
                    _phoneConverter = new PhoneNumberConverter();
                }
                return _phoneConverter.FormatPhone(SweepstakesEntry.PhoneNumber);
            }
        }

        /// <summary>
        /// SubmitCommand wraps the async handler in a Xamarin Command directly, while GoBack goes
        /// through the base SetupCommand helper.
        /// </summary>
        public LoyaltySweepstakesReviewViewModel(ILifetimeScope scope) : base(scope)
        {
            SubmitCommand = new Command(async () => await SubmitHandler());
            GoBack = SetupCommand(GoBackHandler);
            Title = "Sweepstakes Review";
        }

        /// <summary>
        /// Reward json string
        /// </summary>
        public override void Prepare(Parameters parameters)
        {
            CustomerReward = JsonConvert.DeserializeObject<LoyaltyCustomerReward>(parameters.RewardJson);
            // SweepstakesEntry is an auto-property that raises no change notification itself, so
            // the RaiseAllPropertiesChanged call below is what refreshes bindings to
            // FormatedSweepstakesEntry and FormattedPhone.
            SweepstakesEntry = JsonConvert.DeserializeObject<CustomerSweepstakesEntry>(parameters.SweepstakesEntryJson);
            RaiseAllPropertiesChanged();
        }

        #region Submit
        public ICommand SubmitCommand { get; protected set; }
        protected async Task SubmitHandler()
        {
            try
            {
                ShowProgress();
                IsBusy = true;

                // Uses the signed-in customer's id. Any exception from this call, or from reading
                // result.Data below, goes to the catch block.
                var result = await new LoyaltyClient().RedeemSweepstakesRewardAsync(Account.Instance.Customer.Id, CustomerReward.Id, SweepstakesEntry);
                // Only Success continues. Every other result type falls through to the alert
                // below.
                if (result.Data.Result == Lanrovo.Framework.Enums.Loyalty.LoyaltyRedemptionResultType.Success)
                {
                    //raise redeemed event
                    RewardRedeemed?.Invoke(this,
                        new LoyaltyRedemptionResult { Redemption = result.Data.Redemption, Result = result.Data.Result, ResultDetail = result.Data.ResultDetail });

                    // The points left are loaded before the screens that show them reload.
                    await Account.Instance.RefreshAccountSummary(true);
                    // Sent only after the awaited refresh has finished. It reaches every
                    // WeakReferenceMessenger recipient registered for RewardRedeemedMessage.
                    WeakReferenceMessenger.Default.Send(new RewardRedeemedMessage());

                    // The redemption is serialized back to JSON for the confirmation screen's
                    // parameters. RedeemCompletion is set to true here. Close runs only after
                    // navigation completes, which removes the review screen.
                    await Navigate<LoyaltySweepstakesConfirmViewModel, LoyaltySweepstakesConfirmViewModel.Parameters>(new LoyaltySweepstakesConfirmViewModel.Parameters() { RedeemCompletion = true, Redemption = JsonConvert.SerializeObject(result.Data.Redemption) },true);
                    await Close();
                    // Skips the failure alert. The finally block still clears progress and IsBusy.
                    return;
                }

                // The server's ResultDetail is appended after "; " so the user sees why the
                // redemption failed.
                ShowAlert("Redemption Error", "Unable to complete redemption at this time; " + result.Data.ResultDetail);
            }
            catch (Exception exc)
            {
                HandleException(exc, "Error Redeeming Reward");
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
            }
        }
        #endregion


        #region GoBack Handler
        public ICommand GoBack { get; protected set; }

        /// <summary>
        /// Leaves the review without submitting. Nothing is sent to the server.
        /// </summary>
        protected void GoBackHandler()
        {
            Close();
        }
        #endregion
    }
}
