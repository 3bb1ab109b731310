/*
 * Code-behind for a XAML page typed on OmniSearchMovieResultViewModel; its constructor only loads
 * the page's markup.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OmniSearchMovieResultPage : TalvabexContentPage<OmniSearchMovieResultViewModel>
    {
        public OmniSearchMovieResultPage()
        {
            // Builds the controls declared in the XAML; without it the page stays empty.
            InitializeComponent();
        }
    }
}
