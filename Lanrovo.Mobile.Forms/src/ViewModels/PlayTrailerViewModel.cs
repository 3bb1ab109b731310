using System.Threading.Tasks;
using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Messages;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Plays a trailer that is not on YouTube (an .mp4 or a clip host's page) in the page's web
    /// view, which plays the address itself. The video service opens this when no native player
    /// is present.
    /// </summary>
    public class PlayTrailerViewModel : TalvabexViewModel<PlayTrailerViewModel.Parameters>
    {
        public class Parameters
        {
            public string Url { get; set; }
        }

        private string _url;
        private UrlWebViewSource _webViewSource;

        public PlayTrailerViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Trailer";
            InAppMessagePageName = "PlayTrailer";
            AutoTrackTealiumPageView = true;
        }

        /// <summary>
        /// The trailer's address.
        /// </summary>
        public string Url
        {
            get => _url;
            private set => SetProperty(ref _url, value);
        }

        /// <summary>
        /// What the player loads; null until a trailer address is given.
        /// </summary>
        public UrlWebViewSource WebViewSource
        {
            get => _webViewSource;
            private set => SetProperty(ref _webViewSource, value);
        }

        public override void Prepare(Parameters parameter)
        {
            // A blank address leaves the player empty.
            if (!string.IsNullOrWhiteSpace(parameter?.Url))
                Url = parameter.Url.Trim();
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            if (!string.IsNullOrEmpty(Url))
            {
                WebViewSource = new UrlWebViewSource { Url = Url };
            }
        }

        public override void Stop()
        {
            base.Stop();
            // The movie page waits for this to show its details again once playback ends.
            WeakReferenceMessenger.Default.Send(new VideoClosedMessage());
        }
    }
}
