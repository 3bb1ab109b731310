// Part of the backend stand-in: the data it serves, read from the seed folder, with a week of
// showtimes computed from today and everything the app changes kept in memory. Each area of the
// service adds its own lists and customer fields in its own part of these classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lanrovo.Framework.Enums;
using Lanrovo.Framework.Enums.Showtime;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class Seed
    {
        /// <summary>
        /// The server's own address; "{base}" in a setting or link stands for it.
        /// </summary>
        [JsonIgnore]
        public string BaseUrl { get; set; }

        public Dictionary<string, string> Settings { get; set; } = new Dictionary<string, string>();
        public Dictionary<MobileGenericMessageKey, Message> GenericMessages { get; set; } = new Dictionary<MobileGenericMessageKey, Message>();
        public List<MobileRegistration> Registrations { get; set; } = new List<MobileRegistration>();
        public List<SeedCustomer> Customers { get; set; } = new List<SeedCustomer>();
        public List<BasicTheater> Theaters { get; set; } = new List<BasicTheater>();
        public List<SeedMovie> Movies { get; set; } = new List<SeedMovie>();

        public string WithBase(string text) => text?.Replace("{base}", BaseUrl);

        /// <summary>
        /// Reads every .json file of the folder into one seed; each file holds some of its lists.
        /// </summary>
        public static Seed Load(string folder)
        {
            var seed = new Seed();
            foreach (var file in Directory.GetFiles(folder, "*.json").OrderBy(f => f))
                JsonConvert.PopulateObject(File.ReadAllText(file), seed);
            return seed;
        }

        /// <summary>
        /// Completes the seed once the server's address is known.
        /// </summary>
        public void Prepare(string baseUrl)
        {
            BaseUrl = baseUrl;
            foreach (var movie in Movies)
                movie.Prepare(this);
        }

        public BasicTheater Theater(int id) => Theaters.FirstOrDefault(t => t.Id == id);

        public SeedMovie Movie(int id) => Movies.FirstOrDefault(m => m.LanrovoId == id);

        public SeedCustomer CustomerByEmail(string email) =>
            Customers.FirstOrDefault(c => string.Equals(c.Customer.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Miles between two points on the earth.
        /// </summary>
        public static double Miles(double lat1, double lon1, double lat2, double lon2)
        {
            const double radius = 3958.8;
            double Rad(double degrees) => degrees * Math.PI / 180;
            var a = Math.Pow(Math.Sin(Rad(lat2 - lat1) / 2), 2)
                + Math.Cos(Rad(lat1)) * Math.Cos(Rad(lat2)) * Math.Pow(Math.Sin(Rad(lon2 - lon1) / 2), 2);
            return 2 * radius * Math.Asin(Math.Sqrt(a));
        }

        private static readonly TimeSpan[] Slots = { new TimeSpan(12, 30, 0), new TimeSpan(15, 45, 0), new TimeSpan(19, 0, 0), new TimeSpan(21, 30, 0) };

        /// <summary>
        /// The days shown: today and the six after it.
        /// </summary>
        public static IEnumerable<DateTime> Week => Enumerable.Range(0, 7).Select(d => DateTime.Today.AddDays(d));

        /// <summary>
        /// Every theatre plays every movie that has opened by the date, in each of its print
        /// types, four times a day. Ids encode theatre, movie, day and time, so they stay the same
        /// all week.
        /// </summary>
        public List<Showtime> Showtimes(int theaterId, int movieId, DateTime date)
        {
            var movie = Movie(movieId);
            var day = (date.Date - DateTime.Today).Days;
            if (movie == null || Theater(theaterId) == null || day < 0 || day > 6 || movie.OpenDate?.Date > date.Date || !movie.PlaysAt(theaterId))
                return new List<Showtime>();

            return movie.PrintTypes.SelectMany((printType, p) => Slots.Select((slot, s) => new Showtime
            {
                Id = ((theaterId * 100 + movieId % 100) * 10 + day) * 100 + p * 10 + s,
                MovieId = movieId,
                PrintTypeName = printType,
                StartTime = date.Date + slot + TimeSpan.FromMinutes(15 * p),
                Status = StatusType.Onsale,
                SeatsAvailable = 120,
                TotalSeats = 150,
                ReservedSeatingDisplay = "Reserved Seating"
            })).ToList();
        }

        /// <summary>
        /// Finds a showtime by its id, with its theatre and movie.
        /// </summary>
        public (BasicTheater Theater, SeedMovie Movie, Showtime Showtime) FindShowtime(int showtimeId)
        {
            var theater = Theater(showtimeId / 100000);
            var day = showtimeId / 100 % 10;
            var movie = Movies.FirstOrDefault(m => m.LanrovoId % 100 == showtimeId / 1000 % 100);
            var showtime = theater == null || movie == null ? null
                : Showtimes(theater.Id, movie.LanrovoId, DateTime.Today.AddDays(day)).FirstOrDefault(s => s.Id == showtimeId);
            return (theater, movie, showtime);
        }
    }

    /// <summary>
    /// A customer as the backend keeps it: the profile the app sees, the password, the tokens
    /// issued at sign-in.
    /// </summary>
    public sealed partial class SeedCustomer
    {
        public Customer Customer { get; set; }
        public string Password { get; set; }
        public int Points { get; set; }
        public CustomerAccountStatus Status { get; set; } = new CustomerAccountStatus();

        [JsonIgnore]
        public int FailedSignIns { get; set; }
        [JsonIgnore]
        public DateTime LockedUntil { get; set; }
    }

    /// <summary>
    /// A movie in the seed, with what the backend needs to build every shape the app reads.
    /// </summary>
    public sealed partial class SeedMovie : Movie
    {
        /// <summary>
        /// "Now Playing" or "Coming Soon".
        /// </summary>
        public string Category { get; set; }
        public int ReleaseDaysAgo { get; set; }
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public List<string> PrintTypes { get; set; } = new List<string> { "Standard" };

        public void Prepare(Seed seed)
        {
            HiResMoviePosterUrl = seed.WithBase(HiResMoviePosterUrl);
            PrimaryMovieStill = seed.WithBase(PrimaryMovieStill);
            PromoImage = seed.WithBase(PromoImage);
            if (PrimaryTrailer != null)
                PrimaryTrailer.Url = seed.WithBase(PrimaryTrailer.Url);
            OpenDate = DateTime.Today.AddDays(-ReleaseDaysAgo);
            FlagNowShowing = Category == "Now Playing";
            FlagComingSoon = Category == "Coming Soon";
            FlagAdvancedTickets = FlagComingSoon;
            Saleable = true;
            Trailers = PrimaryTrailer == null ? new List<Trailer>() : new List<Trailer> { PrimaryTrailer };
            MovieStills = new List<string> { PrimaryMovieStill };
            CastMembers = (Cast ?? new List<string>()).Select(name => new CastMember { Name = name }).ToList();
        }

        public BasicMovie ToBasicMovie() => JsonConvert.DeserializeObject<BasicMovie>(JsonConvert.SerializeObject(this));

        public Movie ToMovie() => JsonConvert.DeserializeObject<Movie>(JsonConvert.SerializeObject(this));

        public MovieMetaData ToMetaData() => new MovieMetaData
        {
            LanrovoId = LanrovoId,
            Title = Title,
            HiResMoviePosterUrl = HiResMoviePosterUrl,
            MpaaRating = MpaaRating,
            RunTime = RunTime,
            Synopsis = Synopsis,
            PrimaryMovieStill = PrimaryMovieStill,
            PrimaryTrailer = PrimaryTrailer,
            ReleaseDate = OpenDate ?? DateTime.Today,
            Genres = Genres,
            Ratings = new List<string> { MpaaRating },
            FlagAdvancedTickets = FlagAdvancedTickets,
            ImaxFlag = PrintTypes.Contains("IMAX"),
            ThreeDFlag = PrintTypes.Contains("3D")
        };

        public MovieMini ToMini() => new MovieMini { LanrovoId = LanrovoId, Title = Title, HiResMoviePosterUrl = HiResMoviePosterUrl };
    }
}
