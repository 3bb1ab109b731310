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
			InitializeComponent();

            // The same placeholder serves loading and error; `as` yields null if the resource is
            // not an ImageSource, leaving no placeholder.
            MovieImage.LoadingPlaceholder = App.Current.NamedResources.posterPlaceholder as ImageSource;
            MovieImage.ErrorPlaceholder = App.Current.NamedResources.posterPlaceholder as ImageSource;
        }
	}
}
