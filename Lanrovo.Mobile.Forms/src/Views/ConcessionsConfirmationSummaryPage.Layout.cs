using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Joins the parts of the page that stand: its bindings, the line item, payment and
    /// loyalty message rows fill the repeaters of the XAML layout.
    /// </summary>
    public partial class ConcessionsConfirmationSummaryPage : TalvabexContentPage<BuyConcessionsConfirmationViewModel>
    {
        private bool _bound;

        private sealed partial class PaymentRowLoader
        {
            internal object[] parentValues;
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            if (_bound)
                return;
            _bound = true;
            ApplyBindings();
            BindableLayout.SetItemTemplate(ConcessionItemsStack, CreateLineItemTemplate());
            BindableLayout.SetItemTemplate(PaymentsStack, new DataTemplate(() => new PaymentRowLoader { parentValues = new object[] { this } }.LoadDataTemplate()));
            BindableLayout.SetItemTemplate(LoyaltyMessagesRepeater, LoyaltyMessageTemplate);
        }
    }
}
