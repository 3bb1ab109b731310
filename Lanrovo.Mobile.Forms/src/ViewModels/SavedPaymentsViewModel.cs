using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// The customer's saved cards: the default card used for purchases and, for a member, the
    /// card the membership renews with. Each row opens its editor; both reload here when an edit
    /// is saved.
    /// </summary>
    public class SavedPaymentsViewModel : TalvabexViewModel, ICloseOnSignOut
    {
        private PaymentMethod _defaultPaymentMethod;
        private ManageMembershipInfo _manageMembershipInfo;

        public SavedPaymentsViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Saved Payment Methods";
            InAppMessagePageName = "SavedPayments";

            EditDefaultPaymentCommand = SetupAsyncCommand(() => Navigate<EditDefaultPaymentViewModel>());
            EditSubscriptionPaymentCommand = SetupAsyncCommand(() => Navigate<SubscriptionsEditPaymentViewModel>());
        }

        #region Default card
        private bool HasDefaultCard => !string.IsNullOrWhiteSpace(_defaultPaymentMethod?.CardNumberMasked);

        /// <summary>
        /// The card brand; the page spaces the number by it.
        /// </summary>
        public string DefaultCardType => HasDefaultCard ? _defaultPaymentMethod.CardType : null;

        /// <summary>
        /// The brand again, which the page turns into the card's logo.
        /// </summary>
        public string DefaultCreditCardImageName => DefaultCardType;

        public bool IsDefaultCardImageVisible => !string.IsNullOrWhiteSpace(DefaultCardType);

        public string DefaultPaymentTitle => HasDefaultCard ? _defaultPaymentMethod.CardNumberMasked : "Add a Payment Method";

        public ICommand EditDefaultPaymentCommand { get; }
        #endregion

        #region Membership card
        /// <summary>
        /// The membership's billing card; BillingPaymentNumber is padded with '*' to 16 characters.
        /// </summary>
        public ManageMembershipInfo ManageMembershipInfo
        {
            get => _manageMembershipInfo;
            private set => SetProperty(ref _manageMembershipInfo, value);
        }

        /// <summary>
        /// Only an active or paused membership renews, so only then is its card shown.
        /// </summary>
        public bool ShowMCPaymentInfo => ManageMembershipInfo != null
            && (Account.Instance.CustomerAcctStatus.IsActive || Account.Instance.CustomerAcctStatus.IsPaused);

        public bool IsSubscriptionCardImageVisible => !string.IsNullOrWhiteSpace(ManageMembershipInfo?.BillingPaymentType);

        public ICommand EditSubscriptionPaymentCommand { get; }
        #endregion

        #region Life cycle
        public override async Task Initialize()
        {
            await base.Initialize();
            // The page stays hidden until the cards are loaded.
            IsInitialized = false;

            WeakReferenceMessenger.Default.Register<PaymentMethodUpdatedMessage>(this, async (r, m) => await LoadData());
            WeakReferenceMessenger.Default.Register<SubscriptionPaymentUpdatedMessage>(this, async (r, m) => await LoadData());

            await LoadData();
        }

        public override void Stop()
        {
            base.Stop();
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }

        /// <summary>
        /// The default card is required; without it the page closes with the error. The membership
        /// card is extra, so its failure only hides that row.
        /// </summary>
        private async Task LoadData()
        {
            if (!Account.Instance.IsLoggedIn)
                return;

            try
            {
                IsBusy = true;
                ShowProgress();

                var customerId = Account.Instance.Customer.Id;
                var paymentResponse = await new CustomerClient { UseCaching = false }.GetPaymentMethod(customerId);
                _defaultPaymentMethod = paymentResponse?.Data;

                ManageMembershipInfo = await LoadMembershipPayment(customerId);

                IsInitialized = true;
            }
            catch (Exception ex)
            {
                HandleException(ex, "Saved Payments Error", true);
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
                // The card rows are computed from the loaded data.
                RaiseAllPropertiesChanged();
            }
        }

        private static async Task<ManageMembershipInfo> LoadMembershipPayment(int customerId)
        {
            var status = Account.Instance.CustomerAcctStatus;
            if (!status.IsActive && !status.IsPaused)
                return null;

            try
            {
                var response = await new SubscriptionsClient { UseCaching = false }.GetManageMembershipInfo(customerId);
                var info = response?.Data;
                if (info != null)
                {
                    // Only the last digits come back; "1234" shows as "************1234".
                    info.BillingPaymentNumber = info.BillingPaymentNumber?.PadLeft(16, '*');
                }
                return info;
            }
            catch (RestAuthException)
            {
                throw;
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                return null;
            }
        }
        #endregion
    }
}
