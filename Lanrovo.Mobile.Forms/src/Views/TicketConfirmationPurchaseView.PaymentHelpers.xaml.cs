/*
 * Private static helpers for a ticket purchase view that set a payment's card number, return a
 * payment typed as object, or pair it with a flag.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketConfirmationPurchaseView : TalvabexContentView
    {
        private sealed class PaymentHelpers
        {
            private static void SetCardNumber(Payment payment, string cardNumber)
            {
                // A null payment is skipped silently rather than throwing.
                if (payment != null)
                {
                    payment.CardNumber = cardNumber;
                }
            }

            private static object AsObject(Payment payment)
            {
                return payment;
            }

            /// <summary>
            /// The flag is always true, even when the payment is null.
            /// </summary>
            private static (Payment, bool) ToPaymentResult(Payment payment)
            {
                return (payment, true);
            }
        }
    }
}
