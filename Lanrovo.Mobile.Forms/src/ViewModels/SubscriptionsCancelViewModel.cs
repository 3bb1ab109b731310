/*
 * Hosts the cancel flow as a web page and reacts to the three outcomes the page can signal through
 * its commands: a plan change, a pause, or a cancellation. Each outcome refreshes or notifies the
 * rest of the app through the weak-reference messenger and closes this screen; a plan change and a
 * pause first open their own confirmation screen. Prepare stores the main subscriptions view model
 * passed in by the screen that opened this one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Teal;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Autofac;
using Newtonsoft.Json;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class SubscriptionsCancelViewModel : SubscriptionsBaseViewModel, ITalvabexViewModel<SubscriptionsCancelViewModel.Parameters>
    {
        public class Parameters
        {
            public SubscriptionsMainViewModel VM { get; set; }

            /// <summary>
            /// Use this to pass in the UI View Model that loaded this VM.
            /// </summary>
            public Parameters(SubscriptionsMainViewModel vm)
            {
                VM = vm;
            }
        }

        SubscriptionsMainViewModel _subscriptionsMainViewModel;

        /// <summary>
        /// Recomputed on every read, so it picks up the login state at the moment the web view asks
        /// for it.
        /// </summary>
        public override string WebViewUrl => GetCancelUrlWithCustomerQueryStringParms();

        public SubscriptionsCancelViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = $"{ProgramName} Cancel";
        }

        [RelayCommand]
        private async Task ChangeMembershipComplete()
        {
            try
            {
                var client = new SubscriptionsClient();
                // Asks the service to confirm the plan change; success is reported in
                // result.Data.Success rather than as an exception.
                var result = await client.ChangePlanConfirmation(Account.Instance.Customer.Id);

                if (result.Data.Success)
                {
                    // The whole response data is serialized to JSON so the confirmation screen can
                    // rebuild it from a plain string parameter.
                    await this.Navigate<SubscriptionChangePlanConfirmationViewModel, SubscriptionChangePlanConfirmationViewModel.Parameters>
                        (new SubscriptionChangePlanConfirmationViewModel.Parameters
                        {
                            ConfirmationJson = JsonConvert.SerializeObject(result.Data)
                        });

                    // refresh account subscription details and summary to reflect the change
                    await Account.Instance.RefreshSubscriptionStatus();
                    await Account.Instance.RefreshAccountSummary(false);

                    // true marks a plan change; the pause path below sends false.
                    WeakReferenceMessenger.Default.Send(new SubscriptionMembershipChangedMessage(true));
                }
                else
                {
                    ShowAlert("Unable to change plan.", "There was a problem while changing your membership plan.", "OK");
                }
            }
            catch (Exception e)
            {
                HandleException(e, "Error changing plan", false);
            }
            finally
            {
                // Runs after success, a refused change or an exception, so this screen always
                // closes once the change attempt ends.
                await Close();
            }
        }

        [RelayCommand]
        private async Task PauseSubscriptionComplete()
        {
            try
            {
                // The pause confirmation is asked to fetch its own data from the service, because
                // this handler passes none.
                await this.Navigate<SubscriptionPauseConfirmationViewModel, SubscriptionPauseConfirmationViewModel.Parameters>
                    (new SubscriptionPauseConfirmationViewModel.Parameters
                    {
                        LoadDataFromService = true
                    });

                
                await Account.Instance.RefreshSubscriptionStatus();

                WeakReferenceMessenger.Default.Send(new SubscriptionMembershipChangedMessage(false));
                
                // Sits inside the try, so an exception from the navigation or refresh leaves this
                // screen open.
                await Close();
            }
            catch (Exception e)
            {
                HandleException(e, null, false);
            }
        }

        public void Prepare(SubscriptionsCancelViewModel.Parameters parameter)
        {
            // A null parameter leaves the stored view model as it was.
            if (parameter != null)
                _subscriptionsMainViewModel = parameter.VM;
        }

        [RelayCommand]
        private async Task CancelMembershipComplete()
        {
            // Closes first; the canceled message and the analytics event follow after the close
            // finishes.
            await Close();

            WeakReferenceMessenger.Default.Send(new SubscriptionCanceledMessage());
            // Records the cancellation under the event name "mc_cancel" with no extra properties.
            TealiumService.TrackEvent("mc_cancel", new Dictionary<string, object>());
        }
    }
}
