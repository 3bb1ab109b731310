/*
 * Shows one movie's detail data for binding. Load fetches the movie by id, stores it in Movie and
 * builds the carousel list, which pairs up to four stills with up to four trailers. Setting Movie
 * raises change notifications for every property, so all the derived text and visibility
 * properties are recomputed from the current Movie rather than stored. When the movie carries the
 * virtual-reality flag, the synopsis and runtime visibility switch to the VR fields. Two commands
 * open the configured terms and info links through the Xamarin.Essentials Launcher, and a third
 * flips IsExpand.
 */
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Essentials;
using Attribute = Lanrovo.Web.Umbraco.Mobile.ApiModels.Attribute;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MovieDetailInfoViewModel : TalvabexViewModel
    {
        private Movie _movie;
        private int _synopsisLength;
        /// <summary>
        /// Starts as an empty collection so bindings see a non-null list before Load runs.
        /// </summary>
        private ObservableCollection<MovieImagesWithTrailersViewModel> _movieImagesWithTrailersList = new ObservableCollection<MovieImagesWithTrailersViewModel>();

        public MovieDetailInfoViewModel(ILifetimeScope scope) : base(scope)
        {
            ToggledExpandedView = SetupCommand(ToggleExpandedHandler, false, CommandCoordinatorScope.ViewModel);
            NavigateToTermsPage = SetupCommand(NavigateToTermsPageHandler, false, CommandCoordinatorScope.ViewModel);
            NavigateToVoidPage = SetupCommand(NavigateToVoidPageHandler, false, CommandCoordinatorScope.ViewModel);
        }

        private void NavigateToVoidPageHandler()
        {
            // VRVoidUrl turns a missing setting into string.Empty, so an unconfigured link
            // launches nothing.
            if (string.IsNullOrEmpty(VRVoidUrl))
            {
                return;
            }

            Launcher.OpenAsync(new UriBuilder(VRVoidUrl).Uri);
        }

        private void NavigateToTermsPageHandler()
        {
            Launcher.OpenAsync(new UriBuilder(VRTermsUrl).Uri);
        }

        public ICommand NavigateToTermsPage { get; protected set; }

        public ICommand NavigateToVoidPage { get; protected set; }

        public Movie Movie
        {
            get => _movie;

            set
            {
                _movie = value;
                // Nearly every public getter derives from Movie, so one change notification
                // refreshes them all.
                RaiseAllPropertiesChanged();
            }
        }

        public ObservableCollection<MovieImagesWithTrailersViewModel> MovieImagesWithTrailersList
        {
            get => _movieImagesWithTrailersList;
            set
            {
                _movieImagesWithTrailersList = value;
                RaisePropertyChanged("MovieImagesWithTrailersList");
            }
        }

        /// <summary>
        /// A null stills or trailers collection counts as empty, because a lifted comparison with
        /// null is false.
        /// </summary>
        public bool ShowImages => Movie?.MovieStills?.Count > 0 || Movie?.Trailers?.Count > 0;

        /// <summary>
        /// Needs more than one item in a single list. With one still and one trailer this is false,
        /// and the carousel holds one item because that trailer is paired with that still.
        /// </summary>
        public bool ShowCarouselIndicators => Movie?.MovieStills?.Count > 1 || Movie?.Trailers?.Count > 1;

        public string MovieTitle => Movie != null ? Movie.Title : "Movie Title Goes Here";

        public string MovieShortTitle => !string.IsNullOrEmpty(Movie?.ShortTitle) ? Movie?.ShortTitle : Movie?.Title;

        public string RunTime
        {
            get
            {
                // A null Movie gives zero minutes. For example, 135 minutes formats as "2 hr 15
                // min". TimeSpan.Hours is only the hours component, so the text holds for runtimes
                // under a day.
                var timeSpan = TimeSpan.FromMinutes(Movie?.RunTime ?? 0);
                return $"{timeSpan.Hours} hr {timeSpan.Minutes} min";
            }
        }

        public string MpaaRating => Movie?.MpaaRating;

        /// <summary>
        /// The format gives the full month name, the day without a leading zero and a four-digit
        /// year. It is null when OpenDate is null.
        /// </summary>
        public string MovieReleaseDate => Movie?.OpenDate?.ToString("MMMMM d, yyyy");

        /// <summary>
        /// Hidden only when OpenDate equals DateTime.MinValue. A null date, or a null Movie, leaves
        /// it visible.
        /// </summary>
        public bool MovieReleaseDateIsVisible => Movie?.OpenDate == null || Movie?.OpenDate != DateTime.MinValue;

        public string Synopsis
        {
            get
            {
                // VR movies show VrSummary in place of Synopsis.
                if (!FlagVR)
                {
                    return Movie?.Synopsis;
                }

                return Movie?.VrSummary;
            }
        }

        /// <summary>
        /// Only the first genre is shown. A null Movie, null Genres or an empty list all give
        /// string.Empty, which hides the genre row.
        /// </summary>
        public string Genres => Movie?.Genres != null ? !Movie.Genres.Any() ? string.Empty : Movie?.Genres[0] : string.Empty;

        public bool MovieGenreIsVisible => Genres != string.Empty;

        /// <summary>
        /// Always hidden for VR movies. Otherwise the checks are against exactly 0 and
        /// string.Empty, so a null rating counts as present.
        /// </summary>
        public bool IsRuntimeStackVisible => FlagVR ? false : Movie?.RunTime != 0 || Movie?.MpaaRating != string.Empty;

        /// <summary>
        /// False when there is no movie or the first attribute is missing.
        /// </summary>
        public bool HasMovieAttributes => Movie?.Attributes.FirstOrDefault() != null;

        public bool IsRatingVisible => Movie?.MpaaRating != string.Empty;

        public bool IsRuntimeVisible => Movie?.RunTime != 0;

        public bool IsSynopsisVisible => FlagVR ? Movie?.VrSummary != string.Empty : Movie?.Synopsis != string.Empty;

        public ICommand ToggledExpandedView { get; protected set; }

        public bool IsExpand { get; set; }

        public int SynopsisLength
        {
            get => _synopsisLength;
            set => _synopsisLength = value;
        }

        public bool IsCastVisible => Movie != null && Movie.CastMembers != null && Movie.CastMembers.Any();

        public bool FlagVR => Movie != null && Movie.FlagVirtualReality;

        /// <summary>
        /// The three attribute properties read the first attribute only and give null when there is
        /// none.
        /// </summary>
        public string MovieAttributeTitle => Movie?.Attributes.FirstOrDefault()?.Name;

        public string MovieAttributeDescription => Movie?.Attributes.FirstOrDefault()?.Description;

        public string MovieAttributeImageUrl => Movie?.Attributes.FirstOrDefault()?.ImageUrl;

        public string VRAgePolicy => Movie?.VrAgePolicy;

        public string VRHeightPolicy => Movie?.VrHeightPolicy;

        public string VRHowDoesItWorksDesc => Movie?.VrHowDoesItWork;

        public bool IsVRHowItWorksVisible => Movie != null && Movie.VrHowDoesItWork != string.Empty;
        public string VRSubTitle => Movie?.PrintAttributeName;

        /// <summary>
        /// The section shows when either the terms link or the info link is configured.
        /// </summary>
        public bool IsLearnMoreSectionVisible => (!string.IsNullOrEmpty(MobileApp.Instance.Settings.VRTermsUrl) || !string.IsNullOrEmpty(MobileApp.Instance.Settings.WhatIsVoidUrl));

        /// <summary>
        /// Normalizes a null setting to string.Empty.
        /// </summary>
        public string VRTermsUrl => string.IsNullOrEmpty(MobileApp.Instance.Settings.VRTermsUrl) ? string.Empty : MobileApp.Instance.Settings.VRTermsUrl;

        public string VRVoidUrl => string.IsNullOrEmpty(MobileApp.Instance.Settings.WhatIsVoidUrl) ? string.Empty : MobileApp.Instance.Settings.WhatIsVoidUrl;

        public override async Task Initialize()
        {
            await base.Initialize();
        }

        #region Helper Methods

        private void ToggleExpandedHandler()
        {
            IsExpand = !IsExpand;
            RaisePropertyChanged(nameof(IsExpand));
        }

        /// <summary>
        /// IsBusy covers the whole call and is reset in finally even when MovieAsync throws, and
        /// that exception still reaches the caller. IsInitialized becomes true only when data
        /// arrives. With null Data, Movie and the carousel keep their previous values.
        /// </summary>
        public async Task Load(int movieId)
        {
            try
            {
                IsBusy = true;
                IsInitialized = false;
                var movieClient = new MovieClient(false);

                var movie = await movieClient.MovieAsync(movieId);

                if (movie.Data != null)
                {
                    Movie = movie.Data;

                    // At most four stills and four trailers are taken, and missing lists become
                    // empty so the pairing step always gets lists.
                    var movieStills = movie.Data?.MovieStills?.Take(4)?.ToList() ?? new List<string>();

                    var movieTrailers = movie.Data?.Trailers?
                        .Take(4)
                        .ToList() ?? new List<Trailer>();

                    foreach (var trailer in movieTrailers)
                    {
                        trailer.Url = trailer.Url.Replace("http://", "https://");
                    }

                    // Assigning null and then a fresh collection raises two notifications, so a
                    // bound view drops the old items before it gets the new list.
                    MovieImagesWithTrailersList = null;
                    MovieImagesWithTrailersList = new ObservableCollection<MovieImagesWithTrailersViewModel>();

                    MovieImagesWithTrailersList.AddRange(ToMovieImagesWithTrailers(movieStills, movieTrailers));

                    // When there is neither a still nor a trailer, one placeholder still keeps the
                    // carousel from being empty.
                    if (MovieImagesWithTrailersList.Count == 0)
                    {
                        MovieImagesWithTrailersList.Add(new MovieImagesWithTrailersViewModel(Scope, App.Current.NamedResources.movieStillPlaceholder, new Trailer()));
                    }
                    IsInitialized = true;
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Pairs by position, so trailer i rides on still i, and a trailer with no matching still
        /// gets its own item with a placeholder image name. For example, two stills and three
        /// trailers give three items: still 0 with trailer 0, still 1 with trailer 1, and the
        /// placeholder with trailer 2. Stills without a trailer carry an empty Trailer.
        /// </summary>
        private List<MovieImagesWithTrailersViewModel> ToMovieImagesWithTrailers(List<string> movieUrls, List<Trailer> movieTrailers, int maxCount = 4)
        {
            MakeThreadSafe(MovieImagesWithTrailersList);

            var movieImagesWithTrailersViews = new List<MovieImagesWithTrailersViewModel>();

            foreach (var key in movieUrls.Take(maxCount))
            {
                movieImagesWithTrailersViews.Add(new MovieImagesWithTrailersViewModel(Scope, key, new Trailer()));
            }

            foreach (var trailer in movieTrailers.Take(maxCount))
            {
                var index = movieTrailers.IndexOf(trailer);

                if (index < movieImagesWithTrailersViews.Count)
                {
                    movieImagesWithTrailersViews.ElementAt(index).Trailer = trailer;
                }
                else
                {
                    movieImagesWithTrailersViews.Add(new MovieImagesWithTrailersViewModel(Scope, "placeholder_movie_still_2", trailer));
                }
            }

            return movieImagesWithTrailersViews;
        }

        #endregion
    }
}
