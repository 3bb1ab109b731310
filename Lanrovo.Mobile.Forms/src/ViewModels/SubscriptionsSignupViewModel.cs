/*
 * Drives the subscription signup screen, where a web view loads the signup URL and relay commands
 * let the page switch to sign-in or finish the signup. ShowConfirmation refreshes the account
 * summary, broadcasts a membership change, raises the static SignUpCompleted event, opens the
 * confirmation screen for the number in the redirect URL, and then closes this view.
 */
using Lanrovo.Mobile.Forms.Services;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Plugin.Fingerprint.Abstractions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class SubscriptionsSignupViewModel : SubscriptionsBaseViewModel, ICloseOnSignOut
    {
        public SubscriptionsSignupViewModel(Autofac.ILifetimeScope scope) : base(scope)
        {
            Title = ProgramName + " Signup";
        }

        /// <summary>
        /// Static, so handlers are shared across every instance and stay attached until removed. It
        /// is raised only from ShowConfirmation.
        /// </summary>
        public static event EventHandler SignUpCompleted;

        /// <summary>
        /// Rebuilt on every read rather than cached.
        /// </summary>
        public override string WebViewUrl => GetSignUpUrlWithCustomerQueryStringParms();

        [RelayCommand]
        protected async Task ShowLogin()
        {
            if (MobileApp.Instance.Mode == MobileAppMode.Offline)
            {
                ShowAlert("Offline", "You must be online to sign in.", "OK");
            }
            else
            {
                // The signup view is closed before any prompt or navigation, so it is gone
                // whichever branch follows.
                await Close();
                if (Account.Instance.ShouldUseBiometrics && Account.Instance.IsBiometricsEnabled)
                {
                    var result = await Account.Instance.BiometricVerifyAsync("Verify with " + Account.Instance.AuthType, "Sign in using your " + Account.Instance.AuthTypeScanCaption);
                    // Cancelling the prompt or asking for fallback sends the user to the sign-in
                    // form. Any other result status switches to the Rewards tab.
                    if (result.Status == FingerprintAuthenticationResultStatus.Canceled || result.Status == FingerprintAuthenticationResultStatus.FallbackRequested)
                    {
                        await Navigate<SignInViewModel, SignInViewModel.Parameter>(new SignInViewModel.Parameter() { RequestedBy = MustBeLoggedInPages.Subscriptions });
                    }
                    else
                    {
                        SetActiveTab(Views.MainPageTab.Rewards);
                    }
                }
                else
                {
                    await Navigate<SignInViewModel, SignInViewModel.Parameter>(new SignInViewModel.Parameter() { RequestedBy = MustBeLoggedInPages.Subscriptions });
                }
            }
          
        }

        [RelayCommand]
        public async Task ShowConfirmation(string confirmationRedirectUrl)
        {
            // Awaited first so the account summary already holds the new membership when the
            // message and event below go out.
            await Account.Instance.RefreshAccountSummary(false);

            WeakReferenceMessenger.Default.Send(new Messages.SubscriptionMembershipChangedMessage(false));

            if (SignUpCompleted != null)
            {
                try
                {
                    // Exceptions thrown by subscribers are discarded, so the confirmation
                    // navigation below still runs.
                    SignUpCompleted(this, new EventArgs());
                }
                catch { }
            }

            Dictionary<string, string> parms = GetUrlQueryParams(confirmationRedirectUrl);

            // long.Parse throws if the redirect URL has no cnum value or the value is not numeric.
            // For example, cnum=12345 gives ConfirmationId 12345.
            await Navigate<SubscriptionConfirmationViewModel, SubscriptionConfirmationViewModel.Parameters>(new SubscriptionConfirmationViewModel.Parameters() { ConfirmationId = long.Parse(parms["cnum"]), LoadDataFromService = true, LaunchedFromSignUp = true});
            await Close();
        }
    }
}
