/*
 * Code-behind for a XAML-compiled Xamarin.Forms page, typed by its base class with
 * OmniSearchContentResultViewModel.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OmniSearchContentResultPage : TalvabexContentPage<OmniSearchContentResultViewModel>
    {
        public OmniSearchContentResultPage()
        {
            // Builds the XAML-defined layout; named elements are unset until this runs.
            InitializeComponent();
        }
    }
}
