/*
 * Lists the customer's subscription plans and switches to the one chosen. Initialize loads the
 * plans with caching off and wraps each plan in a SubscriptionPlanViewModel. It records the
 * current plan as SelectedPlan and stores the pending-change tooltip and the renewal message.
 * SetSelectedPlan moves the selection flag among the items. ChangePlan submits the selection when
 * it differs from the current plan or a change is pending. On success it shows the confirmation
 * screen for a real switch, refreshes the account summary, broadcasts a membership-changed message
 * and closes.
 */
using Autofac;

using Lanrovo.Framework.Enums.Subscriptions;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using Newtonsoft.Json;

using System;
using System.Threading.Tasks;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class SubscriptionChangePlanViewModel : SubscriptionsBaseViewModel
    {
        /// <summary>
        /// Generates a notifying SubscriptionPlans property; each load assigns a fresh collection,
        /// so reloading replaces the items instead of appending.
        /// </summary>
        [ObservableProperty]
        private ObservableRangeCollection<SubscriptionPlanViewModel> _subscriptionPlans;

        /// <summary>
        /// These auto-properties raise no change themselves; the RaiseAllPropertiesChanged call
        /// after loading pushes their values to the view.
        /// </summary>
        public SubscriptionPlan SelectedPlan { get; set; }

        public string PendingPlanChangeToolTip { get; set; }

        public string AnnualPlanRenewalRateMessage { get; set; }

        public bool HasPendingChange
        {
            get
            {
                // A null or empty tooltip means no pending change, which ChangePlan uses to decide
                // whether to call the API for the current plan.
                return !string.IsNullOrEmpty(PendingPlanChangeToolTip);
            }
        }

        public string ChangePlanHeader => "Switch Your Membership";

        public string ChangeEffectiveDesc => "* Plan changes take effect on your next billing date.";

        public string ButtonText => "Switch Membership";

        public SubscriptionChangePlanViewModel(ILifetimeScope scope) : base(scope)
        {
            AutoTrackTealiumPageView = true;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await LoadSubscriptionPlans(Account.Instance.Customer.Id);

            Analytics.MeasureScreen(AnalyticsScreenNames.SubscriptionChangePlan);
        }

        private async Task LoadSubscriptionPlans(int customerId)
        {
            SubscriptionPlans = new ObservableRangeCollection<SubscriptionPlanViewModel>();
            MakeThreadSafe(SubscriptionPlans);

            // Retry state and the previous exception are cleared before the call; ShowTryAgain is
            // set again only if the load throws.
            ShowTryAgain = false;
            IsBusy = true;
            ServiceCallException = null;

            try
            {
                // Caching is turned off for this client.
                SubscriptionsClient subscriptionsClient = new SubscriptionsClient
                {
                    UseCaching = false
                };
                var response = await subscriptionsClient.GetSubscriptionPlans(customerId);

                // With a null response or null Data the list stays empty and no property refresh
                // is raised; the SubscriptionPlans list itself is iterated without a null check.
                if(response?.Data != null)
                {

                    foreach (var plan in response.Data.SubscriptionPlans)
                    {
                        SubscriptionPlans.Add(new SubscriptionPlanViewModel(Scope, plan));

                        // If several plans are flagged current the last one wins; if none is,
                        // SelectedPlan keeps its earlier value, which is null on first load.
                        if (plan.IsCurrentPlan)
                            SelectedPlan = plan;
                    }

                    PendingPlanChangeToolTip = response.Data.PendingPlanChangeToolTip;
                    AnnualPlanRenewalRateMessage = response.Data.AnnualPlanRenewalRateMessage;

                    RaiseAllPropertiesChanged();
                }                
            }
            catch (Exception ex)
            {
                ShowTryAgain = true;
                MobileApp.Instance.LogException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Matches by PlanType, so every item sharing the chosen type is marked selected, and each
        /// other item is cleared.
        /// </summary>
        public void SetSelectedPlan(SubscriptionPlanViewModel selectedplan)
        {
            foreach (var plan in SubscriptionPlans)
            {
                if (plan.Plan.PlanType == selectedplan.Plan.PlanType)
                {
                    plan.IsSelected = true;
                    SelectedPlan = selectedplan.Plan;
                }
                else
                {
                    plan.IsSelected = false;
                }
            }
        }

        [RelayCommand]
        private async Task CancelChange()
        {
            await Close();
        }

        [RelayCommand]
        private async Task ChangePlan()
        {
            // With nothing selected the screen just closes without calling the API.
            if (SelectedPlan == null)
            {
                await Close();
                return;
            }
            // This reduces to !IsCurrentPlan || HasPendingChange; for example, choosing the
            // current plan with an empty tooltip skips the API and falls through to the final
            // Close.
            if (!SelectedPlan.IsCurrentPlan || (SelectedPlan.IsCurrentPlan && HasPendingChange))
            {
                try
                {
                    IsBusy = true;
                    ShowProgress("Changing plan...");

                    // The API takes the plan type as its integer value.
                    BaseResponse<ChangePlanConfirmation> response = await new SubscriptionsClient().ChangePlan(Account.Instance.Customer.Id, (int)SelectedPlan.PlanType);

                    DismissProgress();

                    if (response?.Data?.Success == true)
                    {
                        // The confirmation screen is shown only for a switch to a different plan;
                        // re-choosing the current plan while a change is pending just refreshes
                        // and closes.
                        if (!SelectedPlan.IsCurrentPlan)
                        {
                            SubscriptionChangePlanConfirmationViewModel.Parameters parameter = new SubscriptionChangePlanConfirmationViewModel.Parameters()
                            {
                                ConfirmationJson = JsonConvert.SerializeObject(response.Data)
                            };
                            await Navigate<SubscriptionChangePlanConfirmationViewModel, SubscriptionChangePlanConfirmationViewModel.Parameters>(parameter, animated: true);
                        }

                        await Account.Instance.RefreshAccountSummary(false);
                        WeakReferenceMessenger.Default.Send(new SubscriptionMembershipChangedMessage(true));
                        await Close();
                    }
                    else
                        ShowAlert("Unable to change plan.", "There was a problem while changing your membership plan.", "OK");
                }
                catch (Exception ex)
                {
                    HandleException(ex, "Error changing plan to " + SelectedPlan.PlanName);
                }
                finally
                {
                    IsBusy = false;
                    DismissProgress();
                }
            }

            // This is reached on every path after the null check: after success, after the failure
            // alert, after an exception, and when no API call was made.
            await Close();
        }
    }
}
