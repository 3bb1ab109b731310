/*
 * Xamarin.Forms view whose layout comes from its paired XAML markup, loaded at construction.
 */
using Xamarin.Forms;


using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class MovieRewardsTierWelcomeView : TalvabexContentView<MovieRewardsTierWelcomeViewModel>
    {
        public MovieRewardsTierWelcomeView()
        {
            // Builds the controls declared in the XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
