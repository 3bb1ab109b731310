/*
 * Code-behind for a compiled XAML page whose generic base page takes
 * OmniSearchTheaterResultViewModel as its type argument.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OmniSearchTheaterResultPage : TalvabexContentPage<OmniSearchTheaterResultViewModel>
    {
        /// <summary>
        /// InitializeComponent builds the page's controls from the compiled markup; without it the
        /// page stays empty.
        /// </summary>
        public OmniSearchTheaterResultPage() => InitializeComponent();
    }
}
