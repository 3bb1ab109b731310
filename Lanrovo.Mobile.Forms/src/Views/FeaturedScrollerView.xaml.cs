using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Featured movie promos on the Movies tab: image, title, text and a call-to-action button
    /// that opens the movie.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeaturedScrollerView : TalvabexContentView<FeaturedScrollerViewModel>
    {
        public FeaturedScrollerView()
        {
            InitializeComponent();
        }
    }
}
