using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Card shown on Home and Rewards when the membership payment failed. The template selectors
    /// hand it a FailedSubscriptionPaymentViewModel as BindingContext.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FailedSubscriptionPaymentView : TalvabexContentView<FailedSubscriptionPaymentViewModel>
    {
        public FailedSubscriptionPaymentView()
        {
            InitializeComponent();
        }
    }
}
