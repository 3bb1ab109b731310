/*
 * Page typed to PlayTrailerViewModel; its constructor only builds the controls declared in its
 * XAML markup.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class PlayTrailerPage : TalvabexContentPage<PlayTrailerViewModel>
    {
        public PlayTrailerPage()
        {
            InitializeComponent();
        }
    }
}
