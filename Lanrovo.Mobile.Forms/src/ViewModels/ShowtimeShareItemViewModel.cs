/*
 * Represents one showtime as a checkable row in a share list and builds the web link used to share
 * it. IsChecked is the only state that changes, while the movie, theater and showtime are fixed at
 * construction.
 */
using CommunityToolkit.Mvvm.Input;
using Newtonsoft.Json;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class ShowtimeShareItemViewModel: TalvabexViewModel
    {
        private BasicShowtime _showTime;
        private BasicTheater _theater;
        private BasicMovie _movie;
        public bool IsChecked {
            get {
                return _isChecked;
            }
            set {
                SetProperty(ref _isChecked, value);
            }
        }

        public System.DateTime StartTime {
            get {
                return _showTime.StartTime;
            }
        }

        private bool _isChecked;

        public ShowtimeShareItemViewModel(ILifetimeScope scope,BasicMovie movie , BasicTheater theater, BasicShowtime showTime, bool isChecked = false) : base(scope)
        {
            _showTime = showTime;
            _theater = theater;
            _movie = movie;
            IsChecked = isChecked;
        }

        /// <summary>
        /// Joins the app's base web URL with the theater Id, the showtime Id, the movie's LanrovoId
        /// and the start time in the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss), and ends with
        /// TalvabexAction=share.
        /// </summary>
        public string GenerateWebUrl()
        {
            var showdate = _showTime.StartTime.ToString("s");
            return $"{MobileApp.Instance.BaseWebUrl}/TicketSeatMap/?TheaterId={_theater.Id}&ShowtimeId={_showTime.Id}&LanrovoMovieId={_movie.LanrovoId}&Showtime={showdate}&TalvabexAction=share";
        }
    }
}
