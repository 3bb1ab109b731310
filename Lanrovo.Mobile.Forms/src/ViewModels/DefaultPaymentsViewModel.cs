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
    /// The default card used for purchases, as one row that opens its editor. Reloads when the
    /// editor saves or deletes the card.
    /// </summary>
    public class DefaultPaymentsViewModel : TalvabexViewModel, ICloseOnSignOut
    {
        private PaymentMethod _paymentMethod;

        public DefaultPaymentsViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Default Payment Method";
            InAppMessagePageName = "DefaultPayments";

            GoToEditPaymentCommand = SetupAsyncCommand(() => Navigate<EditDefaultPaymentViewModel>());
        }

        private bool HasCard => !string.IsNullOrWhiteSpace(_paymentMethod?.CardNumberMasked);

        /// <summary>
        /// The card brand; the page spaces the number by it.
        /// </summary>
        public string CardType => HasCard ? _paymentMethod.CardType : null;

        /// <summary>
        /// The brand again, which the page turns into the card's logo.
        /// </summary>
        public string CreditCardImageName => CardType;

        public bool IsCardImageVisible => !string.IsNullOrWhiteSpace(CardType);

        public string DefaultPaymentTitle => HasCard ? _paymentMethod.CardNumberMasked : "Add a Payment Method";

        public ICommand GoToEditPaymentCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();

            WeakReferenceMessenger.Default.Register<PaymentMethodUpdatedMessage>(this, async (r, m) => await LoadPaymentMethod());

            await LoadPaymentMethod();
        }

        public override void Stop()
        {
            base.Stop();
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }

        private async Task LoadPaymentMethod()
        {
            if (!Account.Instance.IsLoggedIn)
                return;

            try
            {
                IsBusy = true;
                ShowProgress();

                var response = await new CustomerClient { UseCaching = false }.GetPaymentMethod(Account.Instance.Customer.Id);
                _paymentMethod = response?.Data;
            }
            catch (Exception ex)
            {
                HandleException(ex, "Default Payment Error", true);
            }
            finally
            {
                IsBusy = false;
                DismissProgress();
                RaisePropertyChanged(nameof(CardType));
                RaisePropertyChanged(nameof(CreditCardImageName));
                RaisePropertyChanged(nameof(IsCardImageVisible));
                RaisePropertyChanged(nameof(DefaultPaymentTitle));
            }
        }
    }
}
