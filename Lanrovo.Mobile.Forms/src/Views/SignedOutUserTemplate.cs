/*
 * Defines a Xamarin.Forms view for a signed-out user, tied to SignedOutUserViewModel through its
 * generic base class.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.CustomElements;
using Xamarin.Forms;
using FFImageLoading.Forms;
using Lanrovo.Mobile.Forms.Effects;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class SignedOutUserTemplate : TalvabexContentView<SignedOutUserViewModel>
    {
        public SignedOutUserTemplate()
        {
            // Builds the view's declared child elements, so it must run before any code that uses
            // them.
            InitializeComponent();
        }
    }
}
