/*
 * Shows a store-credit refund confirmation. Prepare copies each field of the
 * RefundStoreCreditPostConfirmation in the navigation parameters into properties that raise change
 * notices for binding. Each setter returns early on an equal value, so running Prepare again with
 * the same data raises no notices. The constructor sets the title.
 */
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using System;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class RefundStoreCreditConfirmationViewModel : TalvabexViewModel<RefundStoreCreditConfirmationViewModel.Parameters>
    {
        /// <summary>
        /// Message, total and processing info have private setters and change only through Prepare.
        /// Date, confirmation number and payment can also be set from outside.
        /// </summary>
        string _refundConfirmationMessage;
        public string RefundConfirmationMessage
        {
            get => _refundConfirmationMessage;
            private set
            {
                if (string.Equals(_refundConfirmationMessage, value, StringComparison.Ordinal))
                {
                    return;
                }

                _refundConfirmationMessage = value;
                RaisePropertyChanged(nameof(RefundConfirmationMessage));
            }
        }

        DateTime _refundDate;
        public DateTime RefundDate
        {
            get => _refundDate;
            set
            {
                // DateTime.Equals compares ticks only, so two dates that differ only in Kind count
                // as equal and raise no notice.
                if (DateTime.Equals(_refundDate, value))
                {
                    return;
                }

                _refundDate = value;
                RaisePropertyChanged(nameof(RefundDate));
            }
        }

        string _confirmationNumber;
        public string ConfirmationNumber
        {
            get => _confirmationNumber;
            set
            {
                if (string.Equals(_confirmationNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                _confirmationNumber = value;
                RaisePropertyChanged(nameof(ConfirmationNumber));
            }
        }

        decimal _refundTotal;
        public decimal RefundTotal
        {
            get => _refundTotal;
            private set
            {
                // Decimal equality ignores scale, so 10.0 and 10.00 count as equal and raise no
                // notice.
                if (decimal.Equals(_refundTotal, value))
                {
                    return;
                }

                _refundTotal = value;
                RaisePropertyChanged(nameof(RefundTotal));
            }
        }

        string _paymentProcessingInfo;
        public string PaymentProcessingInfo
        {
            get => _paymentProcessingInfo;
            private set
            {
                if (string.Equals(_paymentProcessingInfo, value, StringComparison.Ordinal))
                {
                    return;
                }

                _paymentProcessingInfo = value;
                RaisePropertyChanged(nameof(PaymentProcessingInfo));
            }
        }

        Payment _payment;
        public Payment Payment
        {
            get => _payment;
            set
            {
                // This is object.Equals, so payments compare by reference unless the Payment type
                // overrides Equals.
                if (Equals(_payment, value))
                {
                    return;
                }

                _payment = value;

                RaisePropertyChanged(nameof(Payment));
            }
        }

        public RefundStoreCreditConfirmationViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Confirmation";
        }


        /// <summary>
        /// Reads every field from parameter.RefundConfirmation. A Parameters built with defaults
        /// carries a new, empty confirmation, so the fields take whatever default values that
        /// object holds.
        /// </summary>
        public override void Prepare(Parameters parameter)
        {
            RefundStoreCreditPostConfirmation refundConfirmation = parameter.RefundConfirmation;
            RefundConfirmationMessage = refundConfirmation.RefundConfirmationMessage;
            RefundDate = refundConfirmation.RefundDate;
            ConfirmationNumber = refundConfirmation.ConfirmationNumber;
            RefundTotal = refundConfirmation.RefundTotal;
            PaymentProcessingInfo = refundConfirmation.PaymentProcessingInfo;
            Payment = refundConfirmation.Payment;
        }

        public class Parameters
        {
            /// <summary>
            /// Starts as a new, empty confirmation rather than null.
            /// </summary>
            public RefundStoreCreditPostConfirmation RefundConfirmation = new RefundStoreCreditPostConfirmation();
        }
    }
}
