/*
 * Exposes one purchase confirmation to the view and derives display flags and formatted strings
 * from it. Each derived member tolerates a null confirmation.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class PurchaseConfirmationViewModel : TalvabexViewModel
    {
        private PurchaseConfirmation _purchaseConfirmation;
        public PurchaseConfirmation PurchaseConfirmation
        {
            get
            {
                return _purchaseConfirmation;

            }
            set
            {
                _purchaseConfirmation = value;
                RaisePropertyChanged(nameof(PurchaseConfirmation));
            }
        }

        /// <summary>
        /// With no confirmation, both IsPurchase and IsRefund are false, so a view bound to either
        /// one shows neither state.
        /// </summary>
        public bool IsPurchase => PurchaseConfirmation?.IsRefund == false;
        public bool IsRefund => PurchaseConfirmation?.IsRefund ?? false;

        public bool ShowConnectionsLayout
        {
            get
            {
                // An empty confirmation shown before its data loads has no LoyaltyConfirmation.
                if (IsPurchase)
                    return !string.IsNullOrWhiteSpace(PurchaseConfirmation.LoyaltyConfirmation?.TotalMessage);

                return false;
            }
        }

        /// <summary>
        /// Formats the date as the full month name, the day without a leading zero and a four-digit
        /// year. The amount below uses the current culture's currency format.
        /// </summary>
        public string PurchaseDateString => PurchaseConfirmation?.TransactionDate.ToString("MMMM d, yyyy") ?? string.Empty;

        public string PurchaseAmountString => PurchaseConfirmation?.Amount.ToString("C") ?? string.Empty;

        public PurchaseConfirmationViewModel(ILifetimeScope scope) : base(scope)
        {
        }
    }
}
