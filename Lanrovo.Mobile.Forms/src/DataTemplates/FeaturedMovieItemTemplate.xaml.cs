/*
 * Builds a view from its compiled XAML and then sets one named poster placeholder on its image.
 */
using Lanrovo.Mobile.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeaturedMovieItemTemplate : TalvabexContentView
	{
		public FeaturedMovieItemTemplate()
		{
			// This must run first, because it creates MovieImage, which the lines below use.
			InitializeComponent();

            // The same placeholder image serves loading and error.
            MovieImage.LoadingPlaceholder = App.Current.NamedResources.posterPlaceholder;
            MovieImage.ErrorPlaceholder = App.Current.NamedResources.posterPlaceholder;
        }
	}
}
