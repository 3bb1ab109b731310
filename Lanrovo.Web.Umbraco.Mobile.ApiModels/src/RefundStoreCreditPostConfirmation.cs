/*
 * Reports a refund to store credit: whether it succeeded, its message, date, confirmation number,
 * total and payment details.
 */
using System;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class RefundStoreCreditPostConfirmation
    {
        public bool IsRefundSuccessfull { get; set; }

        public string RefundConfirmationMessage { get; set; }

        public DateTime RefundDate { get; set; }

        public string ConfirmationNumber { get; set; }

        public decimal RefundTotal { get; set; }

        public string PaymentProcessingInfo { get; set; }

        public Payment Payment { get; set; }
    }
}
