/*
 * Plays a video in a web view by filling an embedded HTML template with the URL passed to Prepare.
 * Initialize reads the template from this assembly's manifest resources, substitutes the URL, and
 * publishes the resulting page as WebViewSource. Stop broadcasts VideoClosedMessage through the
 * default messenger so that listeners learn the player has gone away.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.Reflection;
using System.Threading.Tasks;
using Autofac;
using System.IO;
using Lanrovo.Mobile.Forms.Messages;
using CommunityToolkit.Mvvm.Messaging;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public class PlayYouTubeVideoViewModel : TalvabexViewModel<PlayYouTubeVideoViewModel.Parameters>
	{
		public class Parameters
		{
			public string VideoUrl { get; set; }
		}

		private string _videoUrl;

		public HtmlWebViewSource WebViewSource
		{
			get => _webViewSource;
            set => SetProperty(ref _webViewSource, value);
        }

		private HtmlWebViewSource _webViewSource;

        public override void Prepare(Parameters parameter)
		{
			// A blank or missing URL leaves any earlier value in place.
			if (!string.IsNullOrWhiteSpace(parameter?.VideoUrl))
				_videoUrl = parameter.VideoUrl;
		}
		public override async Task Initialize()
		{
			await base.Initialize();
			var pageTemplate = string.Empty;

			var thisAssembly = typeof(PlayYouTubeVideoViewModel).GetTypeInfo().Assembly;
			using (var stream = thisAssembly.GetManifestResourceStream("Lanrovo.Mobile.Forms.Resources.Templates.YouTubePlayer.html"))
			{
				using (var reader = new StreamReader(stream))
				{
					pageTemplate = await reader.ReadToEndAsync();
				}
			}

			// Every {videoUrl} occurrence is replaced. If no URL was ever set, the value is null
			// and string.Replace removes the placeholder instead.
			pageTemplate = pageTemplate.Replace("{videoUrl}", _videoUrl);

			this.WebViewSource = new HtmlWebViewSource
			{
				Html = pageTemplate
			};
		}
		public PlayYouTubeVideoViewModel(ILifetimeScope scope) : base(scope)
		{
		}
		public override void Stop()
		{
			WeakReferenceMessenger.Default.Send(new VideoClosedMessage());
		}
	}
}
