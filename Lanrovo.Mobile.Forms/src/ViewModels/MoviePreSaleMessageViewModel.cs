using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Represents a view model for movie pre sale message.
    /// </summary>
    public partial class MoviePreSaleMessageViewModel : TalvabexViewModel
    {
        /// The selected movie.
        [ObservableProperty]
        private BasicMovie _selectedMovie;

        /// The icon visibility.
        [ObservableProperty]
        private bool _isIconVisible;

        /// <summary>
        /// Gets a value indicating whether it is pre-sale.
        /// </summary>
        public bool IsPreSale => SelectedMovie.FlagPreSale;

        /// <summary>
        /// Gets a value indicating whether it has link.
        /// </summary>
        public bool HasLink => !string.IsNullOrWhiteSpace(SelectedMovie.PreSaleLinkUrl) && !string.IsNullOrWhiteSpace(SelectedMovie.PreSaleLinkText);

        /// <summary>
        /// Gets a value indicating whether it does not have link.
        /// </summary>
        public bool NoLink => string.IsNullOrWhiteSpace(SelectedMovie.PreSaleLinkUrl);

        /// <summary>
        /// Gets the pre-sale message.
        /// </summary>
        public string PreSaleMessage => SelectedMovie.PreSaleMessage;

        /// <summary>
        /// Gets the pre-sale link message.
        /// </summary>
        public string PreSaleLinkMessage => " " + SelectedMovie.PreSaleLinkText;

        /// <summary>
        /// Initializes a new instance of the <see cref="MoviePreSaleMessageViewModel" /> class.
        /// </summary>
        /// <param name="scope">The scope of the dependency injection container.</param>
        /// <param name="movie">The movie.</param>
        public MoviePreSaleMessageViewModel(ILifetimeScope scope, BasicMovie movie) : base(scope)
        {
            // IsPreSale, HasLink, NoLink and the message properties dereference SelectedMovie, so
            // movie must not be null. The generated setter raises a change only for SelectedMovie,
            // not for those derived properties.
            SelectedMovie = movie;
            IsIconVisible = true;

            // The command is created once here and launches whatever URL SelectedMovie holds when
            // it runs.
            LaunchLinkCommand = SetupAsyncCommand(LaunchExternalLinkHandler, false, false, CommandCoordinatorScope.ViewModel);
        }

        /// <summary>
        /// Gets or sets the launch link command.
        /// </summary>
        public ICommand LaunchLinkCommand { get; set; }

        /// <summary>
        /// Handle the launch external link.
        /// </summary>
        /// <returns>The launch external link task.</returns>
        private async Task LaunchExternalLinkHandler()
        {
            // The pre-sale URL is passed on unchanged. SystemPreferred opens it in the platform's
            // preferred in-app browser.
            await Browser.OpenAsync(SelectedMovie.PreSaleLinkUrl, BrowserLaunchMode.SystemPreferred);
        }
    }
}
