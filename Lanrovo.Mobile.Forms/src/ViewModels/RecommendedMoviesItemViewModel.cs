/*
 * Presents one recommended movie in a recommendation rail and handles its three user actions:
 * opening the movie's detail page, playing its trailer and toggling it on the account's watch
 * list. The constructor keeps the supplied MovieMetaData and registers with the shared
 * weak-reference messenger, so every WatchListChangeMessage re-reads watch-list membership from
 * Account.Instance into IsInWatchList. The detail and trailer actions report a click analytics
 * event through TrackRecommendedMovieRails. The watch-list action sets IsInWatchList directly
 * after a successful add or remove.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Validation;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class RecommendedMoviesItemViewModel : TalvabexViewModel
    {
        /// <summary>
        /// Backing metadata for every exposed property and action; it is set in the constructor and
        /// not reassigned in this class.
        /// </summary>
        MovieMetaData _recommendedItem = null;

        /// <summary>
        /// The toolkit generates the bindable IsInWatchList property from this field, raising
        /// change notifications whenever it is set to a new value.
        /// </summary>
        [ObservableProperty] private bool _isInWatchList;

        public RecommendedMoviesItemViewModel(Autofac.ILifetimeScope scope, MovieMetaData recommendedItem) : base(scope)
        {
            // WeakReferenceMessenger holds this recipient weakly, so registering does not keep the
            // item alive; OnWatchListChanged runs for each WatchListChangeMessage sent on the
            // default messenger.
            CommunityToolkit.Mvvm.Messaging.IMessengerExtensions.Register<WatchListChangeMessage>(CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default, this, new CommunityToolkit.Mvvm.Messaging.MessageHandler<object, WatchListChangeMessage>(OnWatchListChanged));

            _recommendedItem = recommendedItem;
            // Seeds the watch-list flag from the account's current state before any message
            // arrives.
            IsInWatchList = Account.Instance.IsMovieInWatchList(_recommendedItem.LanrovoId);
        }

        public string RecommendedItemImageUrl => _recommendedItem.PrimaryMovieStill;

        public string RecommendedItemTitle => _recommendedItem.Title;

        public string RecommendedItemText => _recommendedItem.RecommendationText;

        public int LanrovoId => _recommendedItem.LanrovoId;
        /// <summary>
        /// Ignores the message contents and re-queries the account, so the flag stays correct
        /// whichever movie was changed.
        /// </summary>
        void OnWatchListChanged(object r, WatchListChangeMessage message)
        {
            IsInWatchList = Account.Instance.IsMovieInWatchList(LanrovoId);
        }
        /// <summary>
        /// Generates GetTicketsClickedCommand; the detail page opens for this movie with the app's
        /// currently selected theater and date.
        /// </summary>
        [RelayCommand]
        async Task GetTicketsClicked()
        {
            TrackRecommendedMovieRails(LanrovoId, RecommendedItemText);

            var parameters = new MovieDetailViewModel.Parameters
            {
                LanrovoId = _recommendedItem.LanrovoId,
                Theater = MobileApp.Instance.SelectedTheater,
                SelectedDate = MobileApp.Instance.SelectedDate
            };

            await Navigate<MovieDetailViewModel, MovieDetailViewModel.Parameters>(parameters);
        }

        [RelayCommand]
        private async Task PlayTrailer()
        {
            // Without a trailer URL nothing happens, not even analytics tracking.
            if (string.IsNullOrEmpty(_recommendedItem.PrimaryTrailer?.Url))
                return;

            // If no video service is registered in the scope, playback is skipped but the trailer
            // click is still tracked below.
            if (Scope.TryResolve(out ITalvabexVideoService videoService))
            {
                await videoService.PlayTrailer(_recommendedItem.PrimaryTrailer);
            }

            TrackRecommendedMovieRails(LanrovoId, RecommendedItemText, true);
        }

        [RelayCommand]
        private async Task WatchList()
        {
            // Only logged-in users can toggle; otherwise the command does nothing. Add or remove
            // is chosen from the account's current list, not from IsInWatchList.
            try
            {
                if (Account.Instance.IsLoggedIn)
                {
                    if (!Account.Instance.IsMovieInWatchList(LanrovoId)) //add
                    {
                        if (await Account.Instance.AddMovieToWatchListAsync(LanrovoId))
                        {
                            // The toast mentions a reminder only when notifications are allowed.
                            if (Settings.NotificationsAllowed)
                                ShowPopToast("Added to Watch List & Reminder Set", 2000);
                            else
                                ShowPopToast("Added to Watch List", 2000);
                            
                            IsInWatchList = true;
                        }
                        else
                        {
                            ShowAlert("Add Error", "Unable to add movie to your watch list. Please check connection and try again.");
                        }
                    }
                    else //remove
                    {
                        if (await Account.Instance.RemoveMovieFromWatchListAsync(LanrovoId))
                        {
                            ShowPopToast("Removed from your watch list", 2000);
                            
                            IsInWatchList = false;
                        }
                        else
                        {
                            ShowAlert("Remove Error", "Unable to remove movie from your watch list. Please check connection and try again.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the account calls or popups are logged rather than shown, and
                // IsInWatchList keeps its previous value.
                MobileApp.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Records a click event only when itemText is non-null. Example: filmId 42 with isTrailer
        /// true gives an element name of "rec movie rail_", then GetRecType's result, then "|42
        /// trailer"; with isTrailer false it ends in "|42 clicked".
        /// </summary>
        public void TrackRecommendedMovieRails(int filmId, string itemText = null, bool isTrailer = false)
        {
            try
            {
                if (itemText != null)
                {
                    string recType = GetRecType(itemText);
                    string elementName = isTrailer ? $"rec movie rail_{recType}|{filmId} trailer" : $"rec movie rail_{recType}|{filmId} clicked";


                    var parms = new Dictionary<string, string>
                {
                { AnalyticsRecommendedMovieParams.ElementName, elementName }
                };

                    Analytics.MeasureEvent(AnalyticsEventIds.Click, parms);
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
    }
}
