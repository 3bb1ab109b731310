/*
 * Drives a reward confirmation screen's Facebook sharing flow: it queries and awards
 * social-sharing points through a new LoyaltyClient, derives a share message from the latest
 * points result, and opens the reward's link. GetSharePoints loads the current points result
 * before sharing. AddSharePoints awards points, fetches the points result again, raises the static
 * RewardShared event with the award result and alerts the user. Both methods read CustomerReward
 * from the base view model and the signed-in customer from Account.Instance. The remaining public
 * methods only show Facebook-related alerts or a confirmation.
 */
using Autofac;
using Lanrovo.Framework.Enums.Loyalty;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltyConfirmViewModel : LoyaltyCustomerRewardBaseViewModel
    {
        /// <summary>
        /// Static, so every instance raises the same event; subscribers receive the award result
        /// from AddSharePoints, not the status fetched after it.
        /// </summary>
        public static event EventHandler<LoyaltyAddPointsResult> RewardShared;

        private LoyaltyAddPointsResult _pointsResult;

        public LoyaltyAddPointsResult PointsResult
        {
            get
            {
                return _pointsResult;
            }

            set
            {
                _pointsResult = value;
                // SocialShareMessage is computed from PointsResult, so bindings to it are notified
                // here as well.
                RaisePropertyChanged(nameof(PointsResult));
                RaisePropertyChanged(nameof(SocialShareMessage));
            }
        }

        public bool ShowSocialShareLayout
        {
            get
            {
                return (CustomerReward != null) && CustomerReward.AllowSharing;
            }
        }

        public string SocialShareMessage
        {
            get
            {
                if (PointsResult is null)
                {
                    return string.Empty;
                }

                // Example: PointsAdded 1 gives "Earn 1 point when you share on Facebook.", and
                // PointsAdded 5 gives "Earn 5 points …".
                if (PointsResult.PointsAdded > 0)
                {
                    return $"Earn {PointsResult.PointsAdded} {((PointsResult.PointsAdded == 1) ? "point" : "points")} when you share on Facebook.";
                }
                else
                {
                    // With zero or fewer points, only these two result types produce text; any
                    // other result falls through to an empty message.
                    if (PointsResult.Result == AddLoyaltyPointsResultType.ReachedMaxAccumulationByCaller)
                    {
                        return $"You’ve already reached the daily limit for earning points by {LoyaltyAddPointsResultsMessage.GetCategoryCaption(AccumulationType.SocialSharing)}";
                    }

                    if (PointsResult.Result == AddLoyaltyPointsResultType.SharingPointsAlreadyAdded)
                    {
                        return "You’ve already reached the limit for earning points by sharing this.";
                    }
                }

                return string.Empty;
            }
        }

        public bool ShowOpenLinkButton
        {
            get
            {
                if (CustomerReward is null)
                {
                    return false;
                }

                // A null, empty or whitespace-only URL hides the button.
                if (!string.IsNullOrWhiteSpace(CustomerReward.LinkUrl))
                {
                    return true;
                }

                return false;
            }
        }

        public LoyaltyConfirmViewModel(ILifetimeScope scope) : base(scope)
        {
            OpenLink = SetupAsyncCommand(OpenLinkHandler);
        }

        public async Task GetSharePoints()
        {
            // GetSharePoints sets the busy flag and progress indicator together, and the finally
            // block clears both even when the request throws.
            IsBusy = true;
            ShowProgress();

            try
            {
                // A missing customer or reward throws here, and that exception goes to
                // HandleException like a failed request.
                var response = await new LoyaltyClient().GetSocialSharingPoints(Account.Instance.Customer.Id, CustomerReward.Id, SocialNetwork.Facebook);

                PointsResult = response.Data;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
            }
        }


        public async Task AddSharePoints()
        {
            IsBusy = true;
            try
            {
                var loyaltyClient = new LoyaltyClient();

                // If the award call throws, control jumps to the outer catch, so no event is
                // raised and no result alert is shown.
                var resp = await loyaltyClient.AddSocialSharingPoints(Account.Instance.Customer.Id, CustomerReward.Id, SocialNetwork.Facebook);

                // The inner try only logs a failure to fetch the result again, so subscribers and
                // the alert still receive the award result.
                try
                {
                    var pointsResponse = await loyaltyClient.GetSocialSharingPoints(Account.Instance.Customer.Id, CustomerReward.Id, SocialNetwork.Facebook);
                    PointsResult = pointsResponse.Data;
                }
                catch (Exception gpEx)
                {
                    MobileApp.Instance.LogException(gpEx);
                }

                OnRewardShared(resp.Data);

                // Zero points added, such as a limit being reached, gives the neutral title
                // instead of "Congratulations!".
                var title = resp.Data.PointsAdded > 0 ? "Congratulations!" : "Facebook Share";

                // The alert text comes from the shared helper, driven by points added, the sharing
                // category and the result type.
                var message = LoyaltyAddPointsResultsMessage.GetResultMessage(resp.Data.PointsAdded, AccumulationType.SocialSharing, resp.Data.Result);

                ShowAlert(title, message, "OK");
            }
            catch (Exception ex)
            {
                HandleException(ex, "Share Error");
            }
            finally
            {
                // Refreshes every binding on success or failure. Unlike GetSharePoints, this path
                // shows no progress indicator.
                RaiseAllPropertiesChanged();
                IsBusy = false;
            }
        }

        public ICommand OpenLink { get; protected set; }

        private async Task OpenLinkHandler()
        {
            // The URL is trimmed before navigation. A navigation failure goes to HandleException,
            // and an empty URL gets an alert instead.
            if (!string.IsNullOrEmpty(CustomerReward.LinkUrl))
            {
                try
                {
                    await Navigate(CustomerReward.LinkUrl.Trim());
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
            }
            else
            {
                ShowAlert("Open Link Error", "Unable to open link.", "OK");
            }
        }

        public void RequestProfileAccess(Action okAction)
        {
            // okAction is passed to the confirmation alert together with the Yes and No captions.
            ShowConfirmationAlert("Facebook Access", "You must grant the Lanrovo app access to your Facebook public profile. Would you like to proceed?", "Yes", "No", okAction);
        }

        public void RequestFBAppInstall()
        {
            ShowAlert("Facebook App is Required", "The Facebook app is required for sharing rewards, but it does not appear to be installed on your device. Please install the Facebook app and try again.", "OK");
        }

        public void OnLoginNotCompleted()
        {
            ShowAlert("Facebook Aceess", "You did not complete granting access.", "OK");
        }

        public void OnUserCanceledShare()
        {
            ShowAlert("Facebook Share", "Facebook share canceled.", "OK");
        }

        public void OnShareError()
        {
            ShowAlert("Facebook Share", "Error completing your share on Facebook.", "OK");
        }

        private void OnRewardShared(LoyaltyAddPointsResult shareReults)
        {
            // The null-conditional call makes raising the event with no subscribers a no-op.
            RewardShared?.Invoke(this, shareReults);
        }

        protected void SignalRedemptionComplete()
        {
            // IRatingMgr is optional: if the scope has no registration for it, nothing happens.
            if (Scope.TryResolve<IRatingMgr>(out var ratingMgr))
            {
                ratingMgr.RedemptionComplete();
            }
        }
    }
}
