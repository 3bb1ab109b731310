/*
 * Adds IsRefunded to PurchaseConfirmation. It is true when any payment's PaymentType equals
 * "Refund" after both sides are upper-cased, so "refund" also matches.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Linq;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public static class ConfirmationExtentions
    {
        #region Literals
        private const string Refund = "Refund";
        #endregion
        public static bool IsRefunded(this PurchaseConfirmation confirmation)
        {
            return confirmation.Payments.Where(x => x.PaymentType.ToUpper() == Refund.ToUpper()).Count() > 0;
        }
    }
}
