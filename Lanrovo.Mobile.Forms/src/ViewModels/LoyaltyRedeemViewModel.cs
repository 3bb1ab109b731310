/*
 * Drives redemption of one loyalty reward that arrives as JSON. Prepare deserializes the reward
 * and sets the title. RedeemReward then runs a chain of guard checks, each of which ends with an
 * alert, a failed verification or a navigation. Shipping and sweepstakes rewards go to their own
 * screens, and every other reward goes to RedeemRewardConfirmed. On success that method stores the
 * redemption, opens the matching follow-up screen through OpenReward, closes this view, records
 * analytics, refreshes the account summary and notifies listeners through a message and a static
 * event.
 */
using Autofac;
using Lanrovo.Framework.Enums.Loyalty;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using Plugin.Calendars;
using Plugin.Calendars.Abstractions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Lanrovo.Mobile.Forms.Services.Teal;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class LoyaltyRedeemViewModel : LoyaltyCustomerRewardBaseViewModel<LoyaltyRedeemViewModel.Parameters>, ICloseOnSignOut
    {
        /// <summary>
        /// Resolved once in the constructor and used only as the source of AvailablePoints.
        /// </summary>
        AccountDashboardViewModel _dashboardVM = null;

        [ObservableProperty]
        LoyaltyRedemption _redemption = null;

        [ObservableProperty]
        bool _minimumAgeVerified = false;

        public static event EventHandler<LoyaltyRedemptionResult> RewardRedeemed;

        /// <summary>
        /// Falls back to 0 when the dashboard view model is missing, so the points check in
        /// RedeemReward then blocks any reward that needs more than zero points.
        /// </summary>
        public int AvailablePoints { get => _dashboardVM?.PointsAvailable ?? 0; }

        #region Lifecycle Management

        public LoyaltyRedeemViewModel(ILifetimeScope scope) : base(scope)
        {
            _dashboardVM = scope.Resolve<AccountDashboardViewModel>();

            AutoTrackTealiumPageView = true;
        }

        public override void Prepare(Parameters parameters)
        {
            // With null parameters or a blank reward string, CustomerReward and InvokedFrom keep
            // whatever values they already had. InvokedFrom is copied only when reward JSON is
            // present.
            if (parameters != null)
            {
                if (!string.IsNullOrWhiteSpace(parameters.CustomerReward))
                {
                    CustomerReward = JsonConvert.DeserializeObject<LoyaltyCustomerReward>(parameters.CustomerReward);
                    InvokedFrom = parameters.InvokedFrom;
                }
            }

            // Only a LoyaltyReward supplies a Name, so any other reward type, or no reward, gets
            // the fixed title "Reward".
            Title = (CustomerReward as LoyaltyReward)?.Name ?? "Reward";
        }

        public override async Task Initialize()
        {
            // The base initialization is awaited first, so the screen is measured only after it
            // completes.
            await base.Initialize();

            Analytics.MeasureScreen(AnalyticsScreenNames.LoyaltyRedeem);
        }

        #endregion

        #region Commands

        /// <summary>
        /// The checks run in a fixed order, and the first one that fails ends the command. For
        /// example, a locked reward that also lacks points reports only the lock.
        /// </summary>
        [RelayCommand]
        protected async Task RedeemReward()
        {
            // Don't redeem reward type surveys / selfies, etc.
            if (CustomerReward.Type == RewardType.Survey || CustomerReward.IsSelfie())
            {
                ShowAlert("Redeem Error", "Unable to redeem " + CustomerReward.Description + ".", "OK");
                return;
            }

            // Can redeem once?
            if (CustomerReward.HasBeenRedeemed && !CustomerReward.CanRedeemAgain)
            {
                ShowAlert("Redeem Error", "Reward has already been redeemed.", "OK");
                return;
            }

            // Locked?
            if (CustomerReward.IsUnlockable && !CustomerReward.HasBeenUnlocked)
            {
                ShowAlert("Redeem Error", "Reward is currently locked.", "OK");
                return;
            }

            // Does the customer have enough points?
            if (AvailablePoints < CustomerReward.RequiredPoints)
            {
                // The "#,##0" format adds group separators, so 1500 required points shows as
                // "1,500".
                ShowAlert("Redeem", "You must have at least " + CustomerReward.RequiredPoints.ToString("#,##0") + " points to redeem this reward.", "OK");
                return;
            }

            // Verified?
            if (Account.Instance.ShouldUseBiometrics && Account.Instance.BiometricVerificationExpired)
            {
                // This prompt appears only when biometrics are enabled and the last verification
                // has expired. A declined or failed verification ends the command silently.
                if (!await ValidatedUser("Verify using " + Account.Instance.AuthType, "Verify your " + Account.Instance.AuthTypeScanCaption + " to redeem this reward."))
                {
                    return;
                }
            }

            // Minimum Age Verified?
            if (CustomerReward.IsAgeRestricted && !MinimumAgeVerified)
            {
                // The age screen receives the same reward, serialized again, plus the original
                // InvokedFrom. This view then closes, so redemption does not resume in this
                // instance.
                await Navigate<LoyaltyAgeVerificationViewModel, Parameters>(new Parameters
                {
                    CustomerReward = JsonConvert.SerializeObject(CustomerReward),
                    InvokedFrom = this.InvokedFrom
                });

                await Close();

                return;
            }

            // For shipping, new process first
            if (CustomerReward.Type == RewardType.Shipping)
            {
                // Execute on an async relay command starts the task without awaiting it, so
                // RedeemReward returns while the shipping screen is being opened.
                RedeemShippableRewardCommand.Execute(null);
            }
            // For sweepstakes, new process first
            else if (CustomerReward.Type == RewardType.Sweepstakes)
            {
                RedeemSweepstakesRewardCommand.Execute(null);
            }
            else
            {
                await RedeemRewardConfirmed();
            }
        }

        protected async Task RedeemRewardConfirmed()
        {
            // Busy state and the progress indicator are both reset in the finally block, whatever
            // the outcome.
            IsBusy = true;
            ShowProgress();

            try
            {
                // A new client is created for each call, with caching turned off.
                LoyaltyClient _client = new LoyaltyClient()
                {
                    UseCaching = false
                };

                var resp = await _client.RedeemRewardv2Async(Account.Instance.Customer.Id, CustomerReward.Id, -1);
                // Only a Successful result continues. Any other result shows the server's
                // ResultDetail in an alert.
                if (resp.Data.Result == LoyaltyRedemptionResultType.Successful)
                {
                    // Redemption must be set before OpenRewardCommand runs, because
                    // ShowOnlineCode, ShowLink and ShowTicketReward all read it.
                    Redemption = resp.Data.Redemption;
                    OpenRewardCommand.Execute(null);

                    // The follow-up screen is opened before this view closes. Any exception in the
                    // later analytics or refresh steps is still caught below, after the view has
                    // gone.
                    await Close();

                    string rewardId = CustomerReward.Id.ToString();
                    Dictionary<string, string> param = new Dictionary<string,string>();
                    param.Add(AnalyticsRewardParams.RewardId, rewardId);
                    param.Add(AnalyticsRewardParams.RewardName, CustomerReward.Name);
                    param.Add(AnalyticsRewardParams.InvokedFrom, InvokedFrom);
                    // Category names are joined with commas, so categories "Food" and "Travel"
                    // become "Food,Travel".
                    param.Add(AnalyticsRewardParams.RewardCategory, string.Join(",", CustomerReward.Categories.Select(c => c.Name)));
                    param.Add(AnalyticsRewardParams.PointValue, Redemption.Points.ToString());
                    // Uses the device's local time, formatted as month/day/year.
                    param.Add(AnalyticsRewardParams.Date, DateTime.Now.ToString("MM/dd/yyyy"));
                    Analytics.MeasureEvent(AnalyticsEventIds.RewardRedeemed, param, false);

                    // Track Event 
                    var data = new Dictionary<string, object>();
                    data.SafeAdd("reward_id", rewardId);
                    data.SafeAdd("reward_interaction", "rewardselected");
                    data.SafeAdd("reward_name", CustomerReward.Name);
                    TealiumService.TrackEvent("reward_redeemed", data);

                    // Update Account Summary for Remaining Points
                    await Account.Instance.RefreshAccountSummary(true);
                    // The message is sent only after the summary refresh has been awaited.
                    WeakReferenceMessenger.Default.Send(new RewardRedeemedMessage());

                    // Broadcast
                    if (RewardRedeemed != null)
                    {
                        // The event is static, so subscribers receive results from every instance
                        // of this view model, with the sending instance as sender.
                        RewardRedeemed?.Invoke(this, new LoyaltyRedemptionResult
                        {
                            Redemption = resp.Data.Redemption,
                            Result = resp.Data.Result,
                            ResultDetail = resp.Data.ResultDetail
                        });
                    }
                }
                else
                {
                    ShowAlert("Redemption Error", "Unable to complete redemption at this time; " + resp.Data.ResultDetail, "OK");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the API call or from any of the success steps are shown as an
                // alert rather than rethrown.
                HandleException(ex, "Redemption Error", false, HandleExceptionType.ShowAlert);
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
            }
        }

        [RelayCommand]
        void OpenReward()
        {
            // Gift cards open the online code screen, links open the link screen, and ticket types
            // open the ticket confirmation. Any other type opens no follow-up screen.
            if (CustomerReward.Type == RewardType.GiftCard)
                ShowOnlineCodeCommand.Execute(null);
            else if (CustomerReward.Type == RewardType.Link)
                ShowLinkCommand.Execute(null);
            else if (CustomerReward.Type.IsTicketRewardType())
                ShowTicketRewardCommand.Execute(null);
        }

        [RelayCommand]
        async Task RedeemShippableReward()
        {
            // Passes the reward rather than a redemption, because no redemption call has been made
            // on this path.
            var parameters = new LoyaltyShippingAddressViewModel.Parameters()
            {
                RewardJson = JsonConvert.SerializeObject(CustomerReward)
            };
            
            LoyaltyShippingAddressViewModel.Show(this, parameters);
            await Close();
        }

        [RelayCommand]
        async Task ShowTicketReward()
        {
            // Depends on Redemption, which is set only by a successful RedeemRewardConfirmed.
            var parameters = new LoyaltyTicketConfirmViewModel.Parameters()
            {
                Redemption = JsonConvert.SerializeObject(Redemption)
            };

            LoyaltyTicketConfirmViewModel.Show(this, parameters);
            await Close();
        }

        [RelayCommand]
        async Task RedeemSweepstakesReward()
        {
            var parameters = new LoyaltySweepstakesViewModel.Parameters()
            {
                RewardJson = JsonConvert.SerializeObject(CustomerReward)
            };

            LoyaltySweepstakesViewModel.Show(this, parameters);
            await Close();
        }

        [RelayCommand]
        async Task ShowOnlineCode()
        {
            // Passes the reward carried by the redemption, with RedeemCompletion flagged as true.
            await Navigate<LoyaltyOnlineCodeViewModel, LoyaltyOnlineCodeViewModel.Parameters>(new LoyaltyOnlineCodeViewModel.Parameters
            {
                RedeemCompletion = true,
                Reward = JsonConvert.SerializeObject(Redemption.Reward)
            });
        }

        [RelayCommand]
        async Task ShowLink()
        {
            await Navigate<LoyaltyLinkViewModel, LoyaltyLinkViewModel.Parameters>(new LoyaltyLinkViewModel.Parameters
            {
                Reward = JsonConvert.SerializeObject(Redemption.Reward)
            });
        }

        #endregion

        /// <summary>
        /// CustomerReward carries the reward as JSON. Prepare deserializes it, and it is serialized
        /// again when passed on to the age verification screen.
        /// </summary>
        public class Parameters
        {
            public string CustomerReward { get; set; }
            public string InvokedFrom { get; set; }
        }
    }

    public static class LoyaltyCustomerRewardExtensions
    {
        /// <summary>
        /// Counts both Image and Selfie reward types as selfies, and RedeemReward refuses to redeem
        /// either.
        /// </summary>
        public static bool IsSelfie(this LoyaltyCustomerReward reward)
        {
            return
                reward.Type.Equals(RewardType.Image) ||
                reward.Type.Equals(RewardType.Selfie);
        }
    }
}
