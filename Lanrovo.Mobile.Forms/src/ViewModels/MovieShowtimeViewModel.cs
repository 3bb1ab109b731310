using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using StatusType = Lanrovo.Framework.Enums.Showtime.StatusType;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Represents a view model for the movie showtime.
    /// </summary>
    public class MovieShowtimeViewModel : TalvabexViewModel
    {
        /// <summary>
        /// The movie.
        /// </summary>
        private BasicMovie _movie;

        /// <summary>
        /// The theater.
        /// </summary>
        private BasicTheater _theater;

        /// <summary>
        /// A value indicating whether the pass is restricted.
        /// </summary>
        private bool _passRestricted;

        /// <summary>
        /// The showtime.
        /// </summary>
        private Showtime _showtime;

        /// <summary>
        /// The accessibility attributes.
        /// </summary>
        private ObservableCollection<AccessibilityAttribute> _accessibilityAttributes;

        /// <summary>
        /// A value indicating whether it has luxury loungers.
        /// </summary>
        private bool _hasLuxuryLoungers;

        /// <summary>
        /// Gets or sets the movie.
        /// </summary>
        public BasicMovie Movie
        {
            get
            {
                return _movie;
            }
            set
            {
                _movie = value;

                RaisePropertyChanged(nameof(Movie));
            }
        }

        /// <summary>
        /// Gets or sets the theater.
        /// </summary>
        public BasicTheater Theater
        {
            get
            {
                return _theater;
            }
            set
            {
                _theater = value;

                RaisePropertyChanged(nameof(Theater));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the pass is restricted.
        /// </summary>
        public bool PassRestricted
        {
            get
            {
                return _passRestricted;
            }
            set
            {
                _passRestricted = value;

                RaisePropertyChanged(nameof(PassRestricted));
            }
        }

        /// <summary>
        /// Gets or sets the showtime.
        /// </summary>
        public Showtime Showtime
        {
            get
            {
                return _showtime;
            }
            set
            {
                _showtime = value;

                RaisePropertyChanged(nameof(Showtime));
            }
        }

        /// <summary>
        /// Gets the value that determines if the movie is sold out.
        /// </summary>
        public bool IsSoldOut
        {
            get
            {
                // This reads Showtime directly, so Showtime must be set before the view binds. The
                // same applies to PrintTypeName and CanSellTicket.
                return Showtime.Status == StatusType.Sold;
            }
        }

        /// <summary>
        /// Gets or sets the accessibility attribute.
        /// </summary>
        public ObservableCollection<AccessibilityAttribute> AccessibilityAttributes
        {
            get
            {
                return _accessibilityAttributes;
            }
            protected set
            {
                _accessibilityAttributes = value;

                RaisePropertyChanged(nameof(AccessibilityAttributes));
            }
        }

        /// <summary>
        /// Gets a value that determines if there are accessibility attributes.
        /// </summary>
        public bool HasAccessibilityAttributes
        {
            get
            {
                // A null check is needed because the protected setter can replace the collection
                // with null.
                return _accessibilityAttributes != null && _accessibilityAttributes.Count > 0;
            }
        }

        /// <summary>
        /// Gets or sets the print types.
        /// </summary>
        public List<PrintTypeViewModel> PrintTypes { get; set; }

        /// <summary>
        /// Gets a value indicating whether it has luxury loungers.
        /// </summary>
        public bool HasLuxuryLoungers
        {
            get
            {
                return _hasLuxuryLoungers;
            }
            set
            {
                _hasLuxuryLoungers = value;
            }
        }

        /// <summary>
        /// Gets the luxury loungers text.
        /// </summary>
        public string LuxuryLoungersText
        {
            get
            {
                return "Luxury Loungers";
            }
        }

        /// <summary>
        /// Gets the print type name.
        /// </summary>
        public string PrintTypeName
        {
            get
            {
                // For example, "IMAX 2D" with a reserved-seating string "Reserved" gives "IMAX 2D
                // - Reserved". With a null or empty string it gives just "IMAX 2D".
                return string.IsNullOrEmpty(Showtime.GetReservedSeatingDisplayString()) ? Showtime.PrintTypeName : $"{Showtime.PrintTypeName} - {Showtime.GetReservedSeatingDisplayString()}";
            }
        }

        /// <summary>
        /// Gets the rating and run time of the movie.
        /// </summary>
        public string RatingAndRuntime
        {
            get
            {
                if (Movie == null)
                {
                    return string.Empty;
                }

                // A null Movie gives an empty string. Otherwise, "PG-13" with a RunTime of 95
                // gives "PG-13 | 1 hr 35 min".
                TimeSpan runtime = TimeSpan.FromMinutes(Movie.RunTime);

                return $"{Movie.MpaaRating} | {(int)runtime.Hours} hr {(int)runtime.Minutes} min";
            }
        }

        /// <summary>
        /// Gets the run time of a movie.
        /// </summary>
        public string MovieRuntime
        {
            get
            {
                if (Movie == null)
                {
                    return string.Empty;
                }

                TimeSpan runtime = TimeSpan.FromMinutes(Movie.RunTime);

                return $"{(int)runtime.Hours} hr {(int)runtime.Minutes} min";
            }
        }

        /// <summary>
        /// Gets a value that determines whether a ticket can be sold.
        /// </summary>
        public bool CanSellTicket => Showtime.IsSellable() && Showtime.Status != StatusType.Sold;

        /// <summary>
        /// Initializes a new instance of the <see cref="MovieShowtimeViewModel" /> class.
        /// </summary>
        /// <param name="scope">The scope of dependency injection container.</param>
        public MovieShowtimeViewModel(ILifetimeScope scope) : base(scope)
        {
            // The backing field is set directly, so no change notification fires during
            // construction. Later AddRange calls fill this same instance.
            _accessibilityAttributes = new ObservableCollection<AccessibilityAttribute>();

            MakeThreadSafe(AccessibilityAttributes);

            ShowMovieDetailsCommand = SetupAsyncCommand(ShowMovieDetailsHandler, true, true, CommandCoordinatorScope.ViewModel);
            ShowBuyTicketsCommand = SetupAsyncCommand(ShowBuyTicketsHandler, true, true, CommandCoordinatorScope.ViewModel);
        }

        /// <summary>
        /// Gets the show movie details command.
        /// </summary>
        public ICommand ShowMovieDetailsCommand { get; protected set; }

        /// <summary>
        /// The show movie details task.
        /// </summary>
        /// <returns>The show movie details task.</returns>
        protected async Task ShowMovieDetailsHandler()
        {
            // The showtime's start time is passed as SelectedDate along with the theater and movie
            // ID.
            await Navigate<MovieDetailViewModel, MovieDetailViewModel.Parameters>(
                new MovieDetailViewModel.Parameters
                {
                    LanrovoId = Movie.LanrovoId,
                    Theater = Theater,
                    SelectedDate = Showtime.StartTime
                },
                true);
        }

        /// <summary>
        /// Gets the movie showtime view model from showtimes by movie identifiers.
        /// </summary>
        /// <param name="scope">The scope of dependency injection container.</param>
        /// <param name="showtimesByMovieIds">The showtimes by movie identifiers.</param>
        /// <param name="movies">The movies.</param>
        /// <param name="theater">The theater.</param>
        /// <returns>The movie showtime view model.</returns>
        public static List<MovieShowtimeViewModel> FromShowtimesByMovieIds(ILifetimeScope scope, List<ShowtimesByMovieId> showtimesByMovieIds, List<BasicMovie> movies, BasicTheater theater)
        {
            List<MovieShowtimeViewModel> movieShowtimeViewModels = new List<MovieShowtimeViewModel>();
            // Showtimes that started up to 30 minutes ago are still listed. At 7:00 pm, a 6:45
            // show is kept and a 6:30 show is dropped, because the comparison is strict.
            DateTime cutOffTime = DateTime.Now.AddMinutes(-30);

            foreach (ShowtimesByMovieId showtimeByMovie in showtimesByMovieIds)
            {
                foreach (ShowtimesByPrintType showtimeByPrintType in showtimeByMovie.ShowtimesByPrintType)
                {
                    foreach (BasicShowtime showtime in showtimeByPrintType.Showtimes.Where(x => x.StartTime > cutOffTime).ToList())
                    {
                        // Movies flagged as virtual reality never match, so their showtimes are
                        // skipped. If IDs repeat, the first matching movie is used.
                        BasicMovie movieDetails = movies.FirstOrDefault(x => x.LanrovoId == showtimeByMovie.MovieId && x.FlagVirtualReality == false);

                        if (movieDetails != null)
                        {
                            // One view model is made per showtime, not per movie, so a movie with
                            // five showtimes yields five entries.
                            MovieShowtimeViewModel movieShowtimeViewModel = new MovieShowtimeViewModel(scope);

                            movieShowtimeViewModel.Showtime = new Showtime
                            {
                                MovieId = showtimeByMovie.MovieId,
                                PrintTypeName = showtimeByPrintType.PrintTypeName,
                                ReservedSeatingDisplay = showtimeByPrintType.ReservedSeatingDisplay,
                                Id = showtime.Id,
                                StartTime = showtime.StartTime,
                                SeatingConfigId = showtime.SeatingConfigId,
                                Status = showtime.Status,
                                LinkedShowtimeId = showtime.LinkedShowtimeId
                            };

                            movieShowtimeViewModel.Movie = movieDetails;
                            movieShowtimeViewModel.Theater = theater;
                            // Every showtime in a print-type group gets that group's accessibility
                            // attributes.
                            movieShowtimeViewModel.AccessibilityAttributes.AddRange(showtimeByPrintType.AccessibilityAttributes);
                            movieShowtimeViewModel.PassRestricted = showtimeByMovie.PassRestricted;
                            // This is called on the new instance, so a "Luxury Lounger" attribute
                            // sets HasLuxuryLoungers on that showtime only.
                            movieShowtimeViewModel.PrintTypes = movieShowtimeViewModel.GeneratePrintTypeViewModels(showtimeByPrintType, showtime.LinkedShowtimeId);

                            movieShowtimeViewModels.Add(movieShowtimeViewModel);
                        }
                    }
                }
            }

            // Entries from all movies and print types end up in one list ordered by start time.
            // List.Sort is not stable, so equal start times may appear in any order.
            movieShowtimeViewModels.Sort(delegate (MovieShowtimeViewModel x, MovieShowtimeViewModel y)
            {
                return x.Showtime.StartTime.CompareTo(y.Showtime.StartTime);
            });

            return movieShowtimeViewModels;
        }

        /// <summary>
        /// Gets the show buy tickets command.
        /// </summary>
        public ICommand ShowBuyTicketsCommand { get; set; }

        /// <summary>
        /// The show buy tickets task.
        /// </summary>
        /// <returns>The show buy tickets task.</returns>
        private async Task ShowBuyTicketsHandler()
        {
            // Buying is handed to a new StartTimeViewModel built from this showtime's theater,
            // print-type label, showtime and movie.
            StartTimeViewModel startTimeViewModel = new StartTimeViewModel(this.Scope, Theater, PrintTypeName, Showtime, Movie);

            await startTimeViewModel.ShowBuyTicketsHandler();
        }

        /// <summary>
        /// Generates the print type view model.
        /// </summary>
        /// <param name="showtimesByPrintType">The showtime by print type.</param>
        /// <param name="linkedShowtimeId">The linked showtime id.</param>
        /// <returns>The print type view models.</returns>
        private List<PrintTypeViewModel> GeneratePrintTypeViewModels(ShowtimesByPrintType showtimesByPrintType, int linkedShowtimeId)
        {
            List<PrintTypeViewModel> printTypeViewModels = new List<PrintTypeViewModel>();

            // OrderBy is stable, so attributes with equal DisplayOrder keep their source order.
            foreach (PrintAttribute printAttribute in showtimesByPrintType.PrintAttributes.OrderBy(x => x.DisplayOrder))
            {
                PrintTypeViewModel printTypeViewModel = new PrintTypeViewModel(this.Scope);
                // Any nonzero linked showtime ID counts as linked. Zero means none.
                printTypeViewModel.HasLinkedShowtime = linkedShowtimeId != 0;

                // Names are matched exactly and case-sensitively. Only the names listed first get
                // ShowImage; any other name becomes a text-only entry.
                switch (printAttribute.DisplayName)
                {
                    case "Lanrovo XD":
                    case "RealD 3D":
                    case "Auro Sound":
                    case "D-BOX":
                    case "D-BOX Some Seats":
                    case "IMAX 2D":
                    case "IMAX 3D":
                    case "Ultra 3D":
                    case "Dolby Atmos":
                    case "Camp Lanrovo":
                    case "ScreenX":
                        printTypeViewModel.ShowImage = true;
                        printTypeViewModel.PrintTypeValue = printAttribute.DisplayName;
                        break;

                    case "Luxury Lounger":
                        // "continue" skips adding an entry. Luxury loungers are shown through
                        // HasLuxuryLoungers and LuxuryLoungersText instead.
                        HasLuxuryLoungers = true;
                        continue;

                    case "Digital Cinema":
                    case "35mm Film":
                        printTypeViewModel.ShowImage = false;
                        printTypeViewModel.PrintTypeValue = printAttribute.DisplayName;
                        break;

                    default:
                        printTypeViewModel.ShowImage = false;
                        printTypeViewModel.PrintTypeValue = printAttribute.DisplayName;
                        break;
                }

                // Description and ImageUrl are copied for every added attribute, including the
                // text-only ones.
                printTypeViewModel.Description = printAttribute.Description;
                printTypeViewModel.ImageUrl = printAttribute.ImageUrl;

                printTypeViewModels.Add(printTypeViewModel);
            }

            // Free text is added last, after the ordered attributes, as a text-only entry whose
            // value and description are the same string.
            if (!string.IsNullOrEmpty(showtimesByPrintType.PrintAttributesText))
            {
                PrintTypeViewModel printTypeViewModel = new PrintTypeViewModel(this.Scope);
                printTypeViewModel.ShowImage = false;
                printTypeViewModel.PrintTypeValue = showtimesByPrintType.PrintAttributesText;
                printTypeViewModel.Description = showtimesByPrintType.PrintAttributesText;

                printTypeViewModels.Add(printTypeViewModel);
            }

            return printTypeViewModels;
        }
    }
}
