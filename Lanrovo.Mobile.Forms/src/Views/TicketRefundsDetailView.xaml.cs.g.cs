using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views {

    public partial class TicketRefundsDetailView : TalvabexContentView {

        private TalvabexContentView RefundDetailView;

        public TicketRefundsDetailView() {
            InitializeComponent();
        }

        private void InitializeComponent() {
            RefundDetailView = this;
            if (this.StyleId == null)
                this.StyleId = "RefundDetailView";
            this.SetDynamicResource(VisualElement.BackgroundColorProperty, "backgroundColor");

            var refundsLayout = new StackLayout();
            refundsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "ConfirmationViewModel.PartialRefunds");
            BindableLayout.SetItemTemplate(refundsLayout, new DataTemplate(typeof(TicketRefundDetailView)));
            Content = refundsLayout;
        }
    }
}
