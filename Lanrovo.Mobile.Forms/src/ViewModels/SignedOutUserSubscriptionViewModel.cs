/*
 * Shows a sign-in prompt to signed-out users and reacts to login changes. It listens to
 * Account.Instance.LoginStateChanged from Initialize until Stop. On each change it refreshes
 * IsSignInViewVisible and, when the caller has set ShouldPopNavigationToRoot, clears navigation
 * back to the root. The sign-in command shows an alert instead of navigating while the app is
 * offline.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Views.SignIn;
using Rg.Plugins.Popup.Services;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class SignedOutUserSubscriptionViewModel : TalvabexViewModel
    {
        public bool ShouldPopNavigationToRoot { get; set; }

        public SignedOutUserSubscriptionViewModel(ILifetimeScope scope) : base(scope)
        {
            GoToSignInPageCommand = SetupAsyncCommand(GoToSignInHandler);
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // Subscribing here rather than in the constructor pairs the subscription with its
            // removal in Stop.
            Account.Instance.LoginStateChanged += OnLoginStateChanged;
        }

        public override void Stop()
        {
            // Removed before base.Stop, so no login change is handled once stopping begins.
            Account.Instance.LoginStateChanged -= OnLoginStateChanged;

            base.Stop();
        }

        #region Event Handlers

        /// <summary>
        /// As an async void event handler, this try/catch is the only place a navigation failure
        /// gets logged.
        /// </summary>
        private async void OnLoginStateChanged(object sender, LoginStateChangedArgs e)
        {
            try
            {
                RaisePropertyChanged(nameof(IsSignInViewVisible));
                if (ShouldPopNavigationToRoot)
                    await App.Current.NavigationService.ClearToRoot();
            }
            catch (Exception err)
            {
                MobileApp.Instance.LogException(err);
            }
        }

        #endregion

        #region Public Properties

        public bool IsSignInViewVisible => !Account.Instance.IsLoggedIn;

        #endregion

        #region Commands

        public ICommand GoToSignInPageCommand { get; protected set; }

        #endregion

        #region Execution Handlers

        private async Task GoToSignInHandler()
        {
            if (MobileApp.Instance.Mode == MobileAppMode.Offline)
            {
                ShowAlert("Offline", "You must be online to sign in.", "OK");
            }
            else
            {
                // From this prompt, sign-in is always requested on behalf of Home.
                SignInViewModel.Parameter parameter = new SignInViewModel.Parameter
                { RequestedBy = MustBeLoggedInPages.Home };

                await Navigate<SignInViewModel, SignInViewModel.Parameter>(parameter, true);
            }
        }

        #endregion
    }
}
