/*
 * Shows the confirmation for a sweepstakes reward redemption with the entrant's name, phone and
 * email. Prepare takes either a serialized redemption or just the reward, plus a completion flag.
 * Initialize fetches the redemption from the reward's history when none was passed. When the flag
 * is set, it refreshes the account summary and signals completion, either right away or after that
 * fetch, and then loads share points.
 */
using Autofac;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Linq;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Mobile.Forms.Converters;
using Newtonsoft.Json;
using Lanrovo.Mobile.Forms.Services;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltySweepstakesConfirmViewModel : LoyaltyConfirmViewModel<LoyaltySweepstakesConfirmViewModel.Parameters>, ICloseOnSignOut
    {
        /// <summary>
        /// Created on the first phone read and reused afterwards.
        /// </summary>
        private PhoneNumberConverter _phoneConverter;
        private LoyaltyRedemption _redemption;
        private bool _redeemCompletion;

        public LoyaltySweepstakesConfirmViewModel(ILifetimeScope scope) : base(scope)
        {
            AutoTrackTealiumPageView = true;
        }

        public LoyaltyRedemption Redemption 
        { 
            get => _redemption;
            set
            {
                _redemption = value;
                RaisePropertyChanged(nameof(Redemption));
                // The entry text is derived from Redemption, so its change is raised too.
                RaisePropertyChanged(nameof(FormattedSweepstakesEntry));
            }
        }

        public string FormattedSweepstakesEntry
        {
            get
            {
                // Empty until the redemption has an entry. Otherwise it has three lines: first and
                // last name, the formatted phone, then the email.
                if (Redemption?.SweepstakesEntry == null) return string.Empty;

                return $"{ Redemption.SweepstakesEntry.FirstName } { Redemption.SweepstakesEntry.LastName }\n" +
                    $"{ FormattedPhone }\n" +
                    $"{ Redemption.SweepstakesEntry.Email }";
            }
        }

        public string FormattedPhone
        {
            get
            {
                if (_phoneConverter == null)
                    _phoneConverter = new PhoneNumberConverter();

                return _phoneConverter.FormatPhone(Redemption.SweepstakesEntry.PhoneNumber);
            }
        }

        public bool ShouldShowInstructions
        {
            get
            {
                if (CustomerReward == null) return false;

                return !string.IsNullOrEmpty(CustomerReward.RedemptionInstructions);
            }
        }

        public override void Prepare(Parameters parameters)
        {
            if (parameters != null)
            {
                // Kept for Initialize, which refreshes the account summary and signals completion
                // only when this is set.
                _redeemCompletion = parameters.RedeemCompletion;
                InvokedFrom = parameters.InvokedFrom;

                // A passed redemption supplies the reward and makes Initialize skip the history
                // lookup.
                if (!string.IsNullOrEmpty(parameters.Redemption))
                {
                    Redemption = JsonConvert.DeserializeObject<LoyaltyRedemption>(parameters.Redemption);
                    CustomerReward = Redemption.Reward;
                }
                else
                {
                    CustomerReward = JsonConvert.DeserializeObject<LoyaltyCustomerReward>(parameters.CustomerReward);
                }
            }

            // Falls back to "Reward" when no reward is known.
            Title = CustomerReward?.Name ?? "Reward";
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            Analytics.MeasureScreen(AnalyticsScreenNames.LoyaltySweepstakesConfirm);

            // Only one path runs the completion steps. LoadData runs them after its lookup, or
            // they run here when the redemption came with the parameters.
            if (Redemption == null)
                await LoadData();
            else if (_redeemCompletion)
            {
                await Account.Instance.RefreshAccountSummary(false);

                SignalRedemptionComplete();
            }

            await GetSharePoints();
        }

        private async Task LoadData()
        {
            IsBusy = true;
            ShowProgress();

            try
            {
                var summaryResponse = await new LoyaltyClient().GetRewardRedemptionHistory(Account.Instance.Customer.Id, CustomerReward.Id);
                // Matches by redemption date and leaves Redemption null when none match; the
                // completion steps still run if the flag is set.
                Redemption = summaryResponse.Data.FirstOrDefault(x => x.Reward.DateRedeemed == CustomerReward.DateRedeemed);

                if (_redeemCompletion)
                {
                    await Account.Instance.RefreshAccountSummary(false);

                    SignalRedemptionComplete();
                }
            }
            catch (Exception ex)
            {
                // A failure in the lookup or the refresh shows an alert, and the completion signal
                // is skipped if the exception came before it.
                HandleException(ex, "Error Loading Summary", false, HandleExceptionType.ShowAlert);
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
            }
        }    

        public class Parameters
        {
            public bool RedeemCompletion { get; set; }
            public string CustomerReward { get; set; }
            public string Redemption { get; set; }
            public string InvokedFrom { get; set; }
        }
    }
}
