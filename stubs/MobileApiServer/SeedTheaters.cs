// Part of the backend stand-in: the theatre data beyond the theatres themselves (places a ZIP code
// or city stands for, amenities, promos and bulletins, each listed for the theatres it applies to)
// and the lookups the theatre routes make over it.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class Seed
    {
        public List<SeedPlace> Places { get; set; } = new List<SeedPlace>();
        public List<ForTheaters<TheaterAmenity>> TheaterAmenities { get; set; } = new List<ForTheaters<TheaterAmenity>>();
        public List<ForTheaters<PromoAd>> TheaterPromos { get; set; } = new List<ForTheaters<PromoAd>>();
        public List<ForTheaters<Bulletin>> TheaterBulletins { get; set; } = new List<ForTheaters<Bulletin>>();

        /// <summary>
        /// Where a search term points: a ZIP code, "City" or "City, ST" of a known place or theatre;
        /// null when nothing matches.
        /// </summary>
        public (double Latitude, double Longitude)? Locate(string cityStateZip)
        {
            var parts = (cityStateZip ?? "").Split(',').Select(p => p.Trim()).ToArray();
            bool Matches(string zip, string city, string state) =>
                string.Equals(parts[0], zip, StringComparison.OrdinalIgnoreCase)
                || string.Equals(parts[0], city, StringComparison.OrdinalIgnoreCase)
                    && (parts.Length < 2 || string.Equals(parts[1], state, StringComparison.OrdinalIgnoreCase));

            var place = Places.FirstOrDefault(p => Matches(p.ZipCode, p.City, p.StateAbbreviation));
            if (place != null)
                return (place.Latitude, place.Longitude);
            var theater = Theaters.FirstOrDefault(t => Matches(t.ZipCode, t.City, t.StateAbbreviation));
            return theater == null ? null : (theater.Latitude, theater.Longitude);
        }

        /// <summary>
        /// Theatres within the radius of a point, nearest first, at most max of them, each with its
        /// distance in miles.
        /// </summary>
        public List<BasicTheater> TheatersNear(double latitude, double longitude, double radius, int max) =>
            Theaters.Select(t => TheaterCopy(t, Miles(latitude, longitude, t.Latitude, t.Longitude)))
                .Where(t => t.Distance <= radius)
                .OrderBy(t => t.Distance)
                .Take(Math.Max(max, 0))
                .ToList();

        /// <summary>
        /// A theatre as the app receives it: links completed with the server's address.
        /// </summary>
        public BasicTheater TheaterCopy(BasicTheater theater, double distance = 0)
        {
            var copy = JsonConvert.DeserializeObject<BasicTheater>(JsonConvert.SerializeObject(theater));
            copy.Distance = Math.Round(distance, 1);
            copy.TheaterAmenityExternalUrl = WithBase(copy.TheaterAmenityExternalUrl);
            copy.TheaterImages.ForEach(i => i.LargeTheaterImageUrl = WithBase(i.LargeTheaterImageUrl));
            return copy;
        }

        /// <summary>
        /// The movies a theatre plays on a date, by title, with their showtimes.
        /// </summary>
        public List<(SeedMovie Movie, List<Showtime> Showtimes)> Playing(int theaterId, DateTime date) =>
            Movies.Select(m => (m, Showtimes(theaterId, m.LanrovoId, date)))
                .Where(p => p.Item2.Count > 0)
                .OrderBy(p => p.m.Title)
                .ToList();
    }

    /// <summary>
    /// A place a search may name, with the point it stands for.
    /// </summary>
    public sealed class SeedPlace
    {
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string StateAbbreviation { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    /// <summary>
    /// One amenity, promo or bulletin and the theatres that have it.
    /// </summary>
    public sealed class ForTheaters<T>
    {
        public List<int> TheaterIds { get; set; } = new List<int>();
        public T Item { get; set; }
    }
}
