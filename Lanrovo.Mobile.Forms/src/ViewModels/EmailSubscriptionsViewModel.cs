using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Whether the customer gets the marketing emails. The page's Yes/No radios set
    /// IsEmailSubscriber; Save sends it. A failed load hides the question, alerts and closes.
    /// </summary>
    public class EmailSubscriptionsViewModel : TalvabexViewModel, ICloseOnSignOut
    {
        private bool _isEmailSubscriber;
        private bool _savedIsEmailSubscriber;

        public EmailSubscriptionsViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Email Subscriptions";
            InAppMessagePageName = "EmailSubscriptions";

            SubscribeEmailCommand = SetupAsyncCommand(SubscribeEmailHandler, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            CancelCommand = SetupAsyncCommand(() => Close(), commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
        }

        /// <summary>
        /// The choice on the page; it reaches the service only on Save.
        /// </summary>
        public bool IsEmailSubscriber
        {
            get => _isEmailSubscriber;
            set => SetProperty(ref _isEmailSubscriber, value);
        }

        public ICommand SubscribeEmailCommand { get; }

        public ICommand CancelCommand { get; }

        /// <summary>
        /// The link to this page can be opened by a guest, who is sent to sign in instead.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            if (!Account.Instance.IsLoggedIn)
                return;

            await LoadSubscription();
        }

        public override async void OnAppearing()
        {
            base.OnAppearing();

            if (!Account.Instance.IsLoggedIn)
            {
                await Close();
                await Navigate<SignInViewModel>();
            }
        }

        private async Task LoadSubscription()
        {
            try
            {
                IsBusy = true;
                ShowTryAgain = false;
                ShowProgress();

                var response = await new CustomerClient { UseCaching = false }.IsEmailSubscriber(Account.Instance.Customer.Id);
                _savedIsEmailSubscriber = response?.Data ?? false;
                IsEmailSubscriber = _savedIsEmailSubscriber;
            }
            catch (Exception ex)
            {
                // The question and buttons hide behind the alert, and the page closes after it.
                ShowTryAgain = true;
                HandleException(ex, "Email Subscriptions Error", true);
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
            }
        }

        private async Task SubscribeEmailHandler()
        {
            // Nothing changed: there is nothing to send.
            if (IsEmailSubscriber == _savedIsEmailSubscriber)
            {
                await Close();
                return;
            }

            try
            {
                IsBusy = true;
                ShowProgress();

                var response = await new CustomerClient().UpdateEmailSubscription(Account.Instance.Customer.Id, IsEmailSubscriber);
                DismissProgress();

                // The service answers with the value it now holds.
                if (response?.Data is bool saved && saved == IsEmailSubscriber)
                {
                    _savedIsEmailSubscriber = saved;
                    ShowAlert("Email Subscriptions",
                        saved ? "You're subscribed to Lanrovo emails." : "You've been unsubscribed from Lanrovo emails.",
                        "OK", () => Close());
                }
                else
                {
                    ShowAlert("Email Subscriptions Error", "Unable to update your email subscription. Please try again.");
                }
            }
            catch (Exception ex)
            {
                HandleException(ex, "Email Subscriptions Error");
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
            }
        }
    }
}
