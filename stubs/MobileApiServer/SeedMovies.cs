// Part of the backend stand-in: the movie side of the seed (featured movies, watch lists, the
// theatres a limited release plays at) and the lookups near a place that the movie routes share.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class Seed
    {
        /// <summary>
        /// Miles around a place that count as near it.
        /// </summary>
        public const double NearbyMiles = 50;

        public Dictionary<int, Bulletin> MovieBulletins { get; set; } = new Dictionary<int, Bulletin>();
        public Dictionary<int, List<PromoAd>> MoviePromos { get; set; } = new Dictionary<int, List<PromoAd>>();

        /// <summary>
        /// Each customer's watch list: movie ids by customer id.
        /// </summary>
        public Dictionary<int, List<int>> WatchLists { get; set; } = new Dictionary<int, List<int>>();

        public List<int> WatchList(int customerId)
        {
            if (!WatchLists.TryGetValue(customerId, out var list))
                WatchLists[customerId] = list = new List<int>();
            return list;
        }

        /// <summary>
        /// Theatres near a place, nearest first, each with its distance.
        /// </summary>
        public List<BasicTheater> TheatersNear(double lat, double lon, double miles = NearbyMiles) => TheatersNear(lat, lon, miles, int.MaxValue);

        /// <summary>
        /// The days of the week on which the movie plays at any of the theatres.
        /// </summary>
        public List<DateTime> ShowDates(int movieId, IEnumerable<BasicTheater> theaters) => Week
            .Where(day => theaters.Any(t => Showtimes(t.Id, movieId, day).Count > 0))
            .ToList();

        /// <summary>
        /// The badge each print type of the seed shows.
        /// </summary>
        private static readonly Dictionary<string, string> PrintAttributeNames = new Dictionary<string, string>
        {
            ["Standard"] = "Digital Cinema",
            ["IMAX"] = "IMAX 2D",
            ["3D"] = "RealD 3D"
        };

        /// <summary>
        /// A theatre's showtimes of the movie on the date, grouped by print type as the app reads them.
        /// </summary>
        public MovieShowTimes MovieShowTimes(BasicTheater theater, int movieId, DateTime date) => new MovieShowTimes
        {
            Theater = theater,
            Showtimes = Showtimes(theater.Id, movieId, date).GroupBy(s => s.PrintTypeName).Select(g => new ShowtimesByPrintType
            {
                PrintTypeName = g.Key,
                ReservedSeatingDisplay = g.First().ReservedSeatingDisplay,
                PrintAttributes = new List<PrintAttribute> { new PrintAttribute { DisplayName = PrintAttributeNames.TryGetValue(g.Key, out var name) ? name : g.Key, DisplayOrder = 1 } },
                Showtimes = g.Cast<BasicShowtime>().ToList()
            }).ToList()
        };

        /// <summary>
        /// The movie as a list item, with the line that says when it plays.
        /// </summary>
        public MovieMetaData ListItem(SeedMovie movie)
        {
            var item = movie.ToMetaData();
            item.ShowTimeInfo = movie.FlagComingSoon ? $"Opens {item.ReleaseDate:MMMM d}" : "Now Playing";
            return item;
        }
    }

    public sealed partial class SeedMovie
    {
        /// <summary>
        /// The theatres of a limited release; empty when every theatre plays the movie.
        /// </summary>
        public List<int> TheaterIds { get; set; } = new List<int>();

        public bool PlaysAt(int theaterId) => TheaterIds.Count == 0 || TheaterIds.Contains(theaterId);
    }
}
