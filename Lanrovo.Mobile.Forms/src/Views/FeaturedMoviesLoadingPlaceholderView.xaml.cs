/*
 * Defines a Xamarin.Forms content view whose visual content comes from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeaturedMoviesLoadingPlaceholderView : ContentView
    {
        public FeaturedMoviesLoadingPlaceholderView()
        {
            // Loads the XAML-defined children; without this call the view shows no markup content.
            InitializeComponent();
        }
    }
}
