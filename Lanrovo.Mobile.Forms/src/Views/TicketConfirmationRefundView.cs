/*
 * Holds private static helpers for the Payment API model: setting a card number with a null guard,
 * upcasting a payment to object, and pairing a payment with a success flag. They share no state
 * and need no call order.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lanrovo.Web.Umbraco.Mobile.ApiClients.Interfaces;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Mobile.Common.ViewModels.BuyTickets;
using Rg.Plugins.Popup.Pages;
using Lanrovo.Mobile.Forms.TalvabexManagers;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TicketConfirmationRefundView : TalvabexContentView
    {
        private sealed partial class PaymentHelpers
        {
            private static void SetCardNumber(Lanrovo.Web.Umbraco.Mobile.ApiModels.Payment payment, string cardNumber)
            {
                // A null payment makes the call a no-op rather than throwing.
                if (payment != null)
                {
                    payment.CardNumber = cardNumber;
                }
            }

            private static object AsObject(Lanrovo.Web.Umbraco.Mobile.ApiModels.Payment payment)
            {
                return payment;
            }

            /// <summary>
            /// The flag is always true, so a null payment still yields (null, true).
            /// </summary>
            private static System.ValueTuple<Lanrovo.Web.Umbraco.Mobile.ApiModels.Payment, bool> WithSuccess(Lanrovo.Web.Umbraco.Mobile.ApiModels.Payment payment)
            {
                return new System.ValueTuple<Lanrovo.Web.Umbraco.Mobile.ApiModels.Payment, bool>(payment, true);
            }
        }
    }
}
