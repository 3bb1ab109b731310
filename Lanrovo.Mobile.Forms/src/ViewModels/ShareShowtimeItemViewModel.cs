/*
 * Represents the share tile in a row of showtimes: when tapped, it logs analytics and opens a
 * share popup for the sellable showtimes of its theatre and movie. A spacer instance shows no text
 * and ignores taps, so the type can also fill a slot without acting. The theatre, movie and start
 * time go to the StartTimeViewModel base, whose _theater and _movie fields the tap handler and the
 * analytics read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Teal;
using Lanrovo.Mobile.Forms.Views.Common;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class ShareShowtimeItemViewModel : StartTimeViewModel
    {
        private List<StartTimeViewModel> _sellableShowtimes;
        private bool _isSpacer;

        public List<StartTimeViewModel> SellableShowtimes
        {
            get => _sellableShowtimes;
            set => SetProperty(ref _sellableShowtimes, value);
        }

        public bool IsSpacer
        {
            get => _isSpacer;
            set => SetProperty(ref _isSpacer, value);
        }

        public string ShareText
        {
            get
            {
                // ShareText is computed on each read, and setting IsSpacer does not raise a change
                // for it.
                if (!IsSpacer)
                {
                    return "Share" + Environment.NewLine + "Showtimes";
                }
                return string.Empty;
            }
        }

        public ICommand ShareShowtimeTappedCommand { get; protected set; }

        public async Task ShareShowtimeTappedHandler()
        {
            if (IsSpacer)
                return;

            // Analytics run before the popup and catch their own errors, so a tracking failure
            // does not stop sharing.
            CaptureSharedTappedAnalytics();

            // The popup view model is given the list currently held in SellableShowtimes.
            ShowtimesShareViewModel viewModel = new ShowtimesShareViewModel(Scope, _theater, _movie, SellableShowtimes);
            TalvabexShowtimeSharePopup page = new TalvabexShowtimeSharePopup
            {
                BindingContext = viewModel
            };

            //To prevent creating multiple popups
            if (PopupNavigation.Instance.PopupStack.Count == 0)
            {
                await PopupNavigation.Instance.PushAsync(page, true);
            }
        }

        public ShareShowtimeItemViewModel(ILifetimeScope scope, List<StartTimeViewModel> sellableShowtimes,
            BasicTheater theater,
            string printTypeName,
            BasicShowtime startTime,
            BasicMovie movie)
            : base(scope, theater, printTypeName, startTime, movie)
        {
            // Assigned to the field directly, so no change notification is raised during
            // construction.
            _sellableShowtimes = sellableShowtimes;

            ShareShowtimeTappedCommand = SetupAsyncCommand(ShareShowtimeTappedHandler);
        }

        private void CaptureSharedTappedAnalytics()
        {
            try
            {
                string pageName = GetCurrentPageName();
                // Example: a movie with LanrovoId 42 and Title Heat gives "42 - Heat", and both
                // analytics calls use this value.
                string movieIdAndName = $"{_movie.LanrovoId} - {_movie.Title}";
                var eventParameters = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "PageName",             pageName                                     },
                    { "TheaterIdAndName",     $"{_theater.Id} - {_theater.Name}"           },
                    { "MovieIdAndName",       movieIdAndName                               }
                };

                TalvabexViewModel.Analytics.MeasureEvent(AnalyticsCategory.Share, eventParameters, false);
                
                var tealiumDictionary = new System.Collections.Generic.Dictionary<string, object>();
                tealiumDictionary.SafeAdd("share_movie_id", movieIdAndName);
                TealiumService.TrackEvent("share_showtime", tealiumDictionary);
            }
            catch (Exception analyticsEx)
            {
                MobileApp.Instance.LogException(analyticsEx);
                MobileApp.Instance.TraceWarn(nameof(ShareShowtimeItemViewModel), analyticsEx.ToString());
            }
        }
    }
}
