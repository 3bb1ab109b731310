/*
 * Builds a list cell from its XAML layout and gives the poster image one shared placeholder image
 * for both loading and failure.
 */
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    public partial class MovieItemTemplate : ViewCell
    {
        public MovieItemTemplate ()
        {
            // This must run first, because it creates the named TitleLabel and MoviePoster
            // elements that the next lines set.
            this.InitializeComponent();

            this.TitleLabel.AutomationId = "MoviePoster";
            this.MoviePoster.LoadingPlaceholder = (ImageSource)App.Current.NamedResources.posterPlaceholder;
            this.MoviePoster.ErrorPlaceholder = (ImageSource)App.Current.NamedResources.posterPlaceholder;
        }
    }
}
