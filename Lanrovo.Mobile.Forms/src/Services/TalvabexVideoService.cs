/*
 * Starts video playback, choosing between a YouTube player and a general player. PlayTrailer
 * decides by the trailer's IsYoutube flag and first logs a video_start analytics event. PlayVideo
 * decides by looking for YouTube host text in the URL and logs nothing. The general player uses
 * the injected trailer service whenever one is present, while YouTube uses it only on Android;
 * otherwise each navigates to an in-app page with the URL as its parameter.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services.Teal;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Services
{
    public class TalvabexVideoService : ITalvabexVideoService
    {
        private readonly ITrailerService _trailerService;
        private readonly ITalvabexNavigationService _navigationService;

        public TalvabexVideoService(ITrailerService trailerService, ITalvabexNavigationService navigationService)
        {
            _trailerService = trailerService;
            _navigationService = navigationService;
        }

        public async Task PlayTrailer(Trailer trailer)
        {
            if (trailer == null) { return; }

            var details = new Dictionary<string, object>();
            details.SafeAdd("video_name", trailer.Name);
            details.SafeAdd("video_url", trailer.Url);
            // The event is sent before playback starts, so it is logged even when the player then
            // fails to open.
            TealiumService.TrackEvent("video_start", details);

            // The trailer's own flag decides here, not the URL text. A YouTube URL on a trailer
            // whose IsYoutube is false therefore goes to the legacy player.
            if (trailer.IsYoutube)
            {
                await PlayYouTubeVideo(videoUrl: trailer.Url);
            }
            else
            {
                await PlayLegacyVideo(trailer.Url);
            }
        }

        public async Task PlayVideo(string videoUrl)
        {
            if (string.IsNullOrEmpty(videoUrl)) { return; }

            if (IsYoutube(videoUrl))
            {
                await PlayYouTubeVideo(videoUrl);
            }
            else
            {
                await PlayLegacyVideo(videoUrl);
            }
        }
        public bool IsVideo(string url)
        {
            if (string.IsNullOrEmpty(url)) { return false; }

            // Case is ignored in all three tests. A URL ending in ".MP4" passes the format test,
            // and one containing "youtu.be" passes the YouTube test.
            return IsSupportedFormat(url) || IsKnownProvider(url) || IsYoutube(url);
        }

        /// <summary>
        /// Android hands YouTube links to the native trailer service when there is one. Otherwise
        /// the in-app YouTube page opens.
        /// </summary>
        private async Task PlayYouTubeVideo(string videoUrl)
        {
            var parameters = new PlayYouTubeVideoViewModel.Parameters { VideoUrl = videoUrl };
            // On every platform other than Android, YouTube links navigate to the in-app page even
            // when a trailer service exists.
            if (Device.RuntimePlatform == Device.Android && _trailerService != null)
            {
                _trailerService.PlayYouTubeVideo(videoUrl);
            }
            else
            {
                await _navigationService.Navigate<PlayYouTubeVideoViewModel, PlayYouTubeVideoViewModel.Parameters>(parameters, true);
            }
        }

        private async Task PlayLegacyVideo(string videoUrl)
        {
            // Unlike the YouTube path, a present trailer service is used here on every platform.
            if (_trailerService != null)
            {
                _trailerService.Play(videoUrl);
            }
            else
            {
                var parameters = new PlayTrailerViewModel.Parameters { Url = videoUrl };
                await _navigationService.Navigate<PlayTrailerViewModel, PlayTrailerViewModel.Parameters>(parameters, true);
            }
        }

        private bool IsSupportedFormat(string url)
        {
            if (string.IsNullOrEmpty(url)) { return false; }

            // A URL counts as a supported format if it ends in ".mp4" or carries "type=.mp4"
            // anywhere, for example in a query string.
            return url.EndsWith(".mp4", StringComparison.OrdinalIgnoreCase)
                || url.CaseInsensitiveContains("type=.mp4", StringComparison.OrdinalIgnoreCase);
        }

        private bool IsKnownProvider(string url)
        {
            if (string.IsNullOrEmpty(url)) { return false; }

            return url.CaseInsensitiveContains("totalclips.com", StringComparison.OrdinalIgnoreCase);
        }

        private bool IsYoutube(string url)
        {
            if (string.IsNullOrEmpty(url)) { return false; }

            return url.CaseInsensitiveContains("youtube", StringComparison.OrdinalIgnoreCase)
                || url.CaseInsensitiveContains("youtu.be", StringComparison.OrdinalIgnoreCase);
        }
    }
}
