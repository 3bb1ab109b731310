using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.CustomElements;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoyaltyShippableConfimationPage : TalvabexContentPage<LoyaltyShippableConfirmViewModel>
    {
        /// <summary>
        /// Layout and bindings live in the XAML; the view model type comes from the TalvabexContentPage
        /// type argument.
        /// </summary>
        public LoyaltyShippableConfimationPage()
        {
            // Must run first so the named labels and bindings exist before the page is used.
            InitializeComponent();
        }
    }
}
