/*
 * Compiled-XAML sign-in view that makes its view model the binding context whenever the view model
 * is set.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignInView : TalvabexContentView<SignedOutUserViewModel>
    {
        public SignInView()
        {
            InitializeComponent();
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            // XAML bindings resolve against BindingContext, so they reach the view model only
            // after this assignment.
            BindingContext = ViewModel;
        }
    }
}
