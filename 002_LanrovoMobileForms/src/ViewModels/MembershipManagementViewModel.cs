using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Messages;
using System;
using System.Threading.Tasks;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// The "Manage Membership" page. The membership logic is MovieRewardsMembershipManagementViewModel's;
    /// this page loads the shared SubscriptionsMainViewModel, builds that view model over it with
    /// the page's own try-again command, and builds it again after every membership change.
    /// </summary>
    public class MembershipManagementViewModel : TalvabexViewModel, ICloseOnSignOut
    {
        private readonly SubscriptionsMainViewModel _subscriptionsMainViewModel;

        private MovieRewardsMembershipManagementViewModel _membership;
        public MovieRewardsMembershipManagementViewModel Membership
        {
            get => _membership;
            private set => SetProperty(ref _membership, value);
        }

        public MembershipManagementViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Manage Membership";
            _subscriptionsMainViewModel = Scope.Resolve<SubscriptionsMainViewModel>();

            TryAgainHelpText = "Some account information failed to download";
            TryAgainCommand = SetupAsyncCommand(LoadData, false, true, CommandCoordinatorScope.ViewModel);
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // Stays false until the membership is shown.
            IsInitialized = false;

            WeakReferenceMessenger.Default.Register<SubscriptionMembershipChangedMessage>(this, OnMembershipChanged);
            WeakReferenceMessenger.Default.Register<SubscriptionCanceledMessage>(this, OnMembershipCanceled);
            WeakReferenceMessenger.Default.Register<SubscriptionPaymentUpdatedMessage>(this, OnPaymentUpdated);

            await LoadData();
        }

        public override void Stop()
        {
            WeakReferenceMessenger.Default.UnregisterAll(this);
            Membership?.Stop();
            base.Stop();
        }

        /// <summary>
        /// Loads the membership afresh and replaces the panel's view model, which reads the
        /// try-again state of the shared view model only when it is built.
        /// </summary>
        private async Task LoadData()
        {
            try
            {
                IsBusy = true;
                ShowTryAgain = false;

                await _subscriptionsMainViewModel.GetData();

                var membership = new MovieRewardsMembershipManagementViewModel(Scope, _subscriptionsMainViewModel, TryAgainCommand);
                await membership.Initialize();
                // The page always shows the details the panel keeps behind its expander, and an
                // expanded panel reloads the card after a payment edit.
                membership.IsExpanded = true;
                if (membership.ShowFullMembershipInfo)
                {
                    await membership.LoadCCData();
                }
                if (membership.ShowCourtesyActivePanel)
                {
                    membership.ForcedPauseViewModel?.LoadData();
                }

                Membership?.Stop();
                Membership = membership;

                ShowTryAgain = _subscriptionsMainViewModel.ShowTryAgain || membership.ShowTryAgain;
                IsInitialized = true;
            }
            catch (Exception ex)
            {
                HandleException(ex, null, false, HandleExceptionType.InLineError);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// async void because messenger handlers return void; errors are logged.
        /// </summary>
        private async void OnMembershipChanged(object recipient, SubscriptionMembershipChangedMessage message)
        {
            try
            {
                if (!message.IsStatusRefreshHandled)
                {
                    await Account.Instance.RefreshSubscriptionStatus();
                }
                await LoadData();
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// The edit-payment page sends this through the messenger, which the panel's own
        /// MessagingCenter subscription does not receive, so the card is reloaded from here.
        /// </summary>
        private async void OnPaymentUpdated(object recipient, SubscriptionPaymentUpdatedMessage message)
        {
            if (Membership != null)
            {
                // LoadCCData catches its own errors.
                await Membership.LoadCCData();
            }
        }

        /// <summary>
        /// The cancel page sends no status refresh of its own, so it is done here.
        /// </summary>
        private async void OnMembershipCanceled(object recipient, SubscriptionCanceledMessage message)
        {
            try
            {
                await Account.Instance.RefreshSubscriptionStatus();
                await LoadData();
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
    }
}
