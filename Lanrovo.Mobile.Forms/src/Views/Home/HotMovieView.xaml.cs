/*
 * Code-behind for a XAML content view whose generic base takes HotMovieViewModel; it only loads
 * its compiled markup.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HotMovieView : TalvabexContentView<HotMovieViewModel>
    {
        public HotMovieView()
        {
            // Builds the elements declared in the XAML; fields named in the markup stay null until
            // this runs.
            InitializeComponent();
        }
    }
}
