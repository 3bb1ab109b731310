/*
 * Builds the refund detail layout in code, binding each label, repeater and visibility toggle to
 * paths on the BindingContext.
 */
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class SIATFullRefundDetailView : TalvabexContentView
    {
        private StackLayout ConcessionItemsRepeater;
        private StackLayout SubscriptionSavingsItemsRepeater;

        public SIATFullRefundDetailView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Bindings are set before any BindingContext exists and resolve once one is assigned.
        /// </summary>
        private void InitializeComponent()
        {
            var refundHeaderDateLabel = new Label();
            refundHeaderDateLabel.SetBinding(Label.TextProperty, "RefundHeaderDateString");

            ConcessionItemsRepeater = new StackLayout();
            ConcessionItemsRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.OriginalConcessionItems");

            var taxAmountLabel = new Label();
            taxAmountLabel.SetBinding(Label.TextProperty, "TaxAmountString");

            var deliveryFeeLabel = new Label();
            deliveryFeeLabel.SetBinding(Label.TextProperty, "ConfirmationViewModel.ConcessionsDeliveryFeeString");

            var deliveryFeeLayout = new StackLayout { Children = { deliveryFeeLabel } };
            deliveryFeeLayout.SetBinding(VisualElement.IsVisibleProperty, "ConfirmationViewModel.ShowConcessionsDeliveryFee");

            var purchaseAmountLabel = new Label();
            purchaseAmountLabel.SetBinding(Label.TextProperty, "ConfirmationViewModel.PurchaseAmountString");

            var couponsRepeater = new StackLayout();
            couponsRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.Coupons");

            var couponLayout = new StackLayout { Children = { couponsRepeater } };
            couponLayout.SetBinding(VisualElement.IsVisibleProperty, "ShowCouponInfo");

            SubscriptionSavingsItemsRepeater = new StackLayout();
            SubscriptionSavingsItemsRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.Confirmation.SubscriptionsSavings");

            var subscriptionSavingsLayout = new StackLayout { Children = { SubscriptionSavingsItemsRepeater } };
            subscriptionSavingsLayout.SetBinding(VisualElement.IsVisibleProperty, "ConfirmationViewModel.ShowSubscriptionSavings");

            var paymentsRepeater = new StackLayout();
            paymentsRepeater.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.Confirmation.Payments");

            var totalAmountLabel = new Label();
            totalAmountLabel.SetBinding(Label.TextProperty, "ConfirmationViewModel.PurchaseAmountString");

            Content = new StackLayout
            {
                Children =
                {
                    refundHeaderDateLabel,
                    ConcessionItemsRepeater,
                    taxAmountLabel,
                    deliveryFeeLayout,
                    purchaseAmountLabel,
                    couponLayout,
                    subscriptionSavingsLayout,
                    paymentsRepeater,
                    totalAmountLabel
                }
            };
        }
    }
}
