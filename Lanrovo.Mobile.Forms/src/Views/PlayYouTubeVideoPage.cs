/*
 * Page typed to PlayYouTubeVideoViewModel whose XAML is compiled at build time instead of parsed
 * at runtime.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayYouTubeVideoPage : TalvabexContentPage<PlayYouTubeVideoViewModel>
    {
        public PlayYouTubeVideoPage()
        {
            InitializeComponent();
        }
    }
}
