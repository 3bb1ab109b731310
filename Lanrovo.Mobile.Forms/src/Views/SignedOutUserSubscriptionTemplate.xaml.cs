/*
 * Content view whose layout comes from its companion XAML, typed by its view model through the
 * generic base.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class SignedOutUserSubscriptionTemplate : TalvabexContentView<SignedOutUserSubscriptionViewModel>
    {
        public SignedOutUserSubscriptionTemplate()
        {
            // Builds the XAML-defined elements; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
