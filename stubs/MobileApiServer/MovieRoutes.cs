// Part of the backend stand-in: the movie routes (Base/Movies/ lists and filters, Base/Movie/
// details, show dates and showtimes near a theatre, ZIP or place) and the customer's watch list.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class BackendServer
    {
        private void AddMovieRoutes()
        {
            Get("Base/Movies/MovieCategories", call => Reply.Ok(Data.Movies.Select(m => m.Category).Distinct().ToList()));

            Get("Base/Movies/MoviesByCategory/{category}", call => Reply.Ok(MovieList(call["category"], Data.Theaters)));

            Get("Base/Movies/MoviesByZip/{zip}/{category}", call =>
            {
                var place = Data.Locate(call["zip"]);
                return Reply.Ok(MovieList(call["category"], place == null ? new List<BasicTheater>() : Data.TheatersNear(place.Value.Latitude, place.Value.Longitude)));
            });

            Get("Base/Movies/MoviesByGeoCoordinates/{lat}/{lon}/{category}", call =>
                Reply.Ok(MovieList(call["category"], Data.TheatersNear(call.Float("lat"), call.Float("lon")))));

            Get("Base/Movies/GetMoviesFilters", call => Reply.Ok(new Dictionary<string, List<FilterItem>>
            {
                ["Rating"] = Filter(Data.Movies.Select(m => m.MpaaRating)),
                ["Genre"] = Filter(Data.Movies.SelectMany(m => m.Genres)),
                ["Type"] = Filter(Data.Movies.SelectMany(m => m.PrintTypes).Where(p => p != "Standard").Select(p => p == "3D" ? "RealD 3D" : p))
            }));

            Get("Base/Movies/FeaturedScrollerCS", call => Reply.Ok(new FeaturedScroller
            {
                FeaturedMovies = Data.FeaturedMovieIds.Select(Data.Movie).Where(m => m != null).Select(m => m.ToBasicMovie()).ToList()
            }));

            Get("Base/Movie/Movie/{movieId}", call =>
            {
                var movie = Data.Movie(call.Int("movieId"));
                return movie == null ? Reply.Error("The movie was not found.") : Reply.Ok(movie.ToMovie());
            });

            Get("Base/Movie/MoviePromos/{movieId}/{theaterId}/{customerId}", call => MoviePromos(call));
            Get("Base/Movie/MoviePromosV2/{movieId}/{customerId}", call => MoviePromos(call));
            Get("Base/Movie/MoviePromosCS/{movieId}", call => MoviePromos(call));

            Get("Base/Movie/MovieBulletin/{movieId}", call => Reply.Ok(Data.MovieBulletins.TryGetValue(call.Int("movieId"), out var bulletin) ? bulletin : null));

            Get("Base/Movie/MovieShowTimes/{movieId}/{theaterId}/{date}", call =>
            {
                var theater = Data.Theater(call.Int("theaterId"));
                return theater == null ? Reply.Error("The theatre was not found.") : Reply.Ok(Data.MovieShowTimes(theater, call.Int("movieId"), call.Date("date")));
            });

            Get("Base/Movie/NearByShowTimesByTheater/{movieId}/{date}/{theaterId}", call =>
            {
                var theater = Data.Theater(call.Int("theaterId"));
                if (theater == null)
                    return Reply.Error("The theatre was not found.");
                return Reply.Ok(ShowTimesAt(Data.TheatersNear(theater.Latitude, theater.Longitude).Where(t => t.Id != theater.Id), call));
            });

            Get("Base/Movie/NearByShowTimesByZip/{movieId}/{date}/{zip}", call => Reply.Ok(ShowTimesAt(TheatersNearZip(call["zip"]), call)));

            Get("Base/Movie/NearByShowTimesByGeoCoordinates/{movieId}/{date}/{lat}/{lon}", call =>
                Reply.Ok(ShowTimesAt(Data.TheatersNear(call.Float("lat"), call.Float("lon")), call)));

            Get("Base/Movie/GetNearestTheaterIdByGeoCoordinates/{lat}/{lon}", call =>
                Reply.Ok(Data.TheatersNear(call.Float("lat"), call.Float("lon")).FirstOrDefault()?.Id ?? 0));

            Get("Base/Movie/MovieShowDatesByZip/{movieId}/{zip}", call => Reply.Ok(Data.ShowDates(call.Int("movieId"), TheatersNearZip(call["zip"]))));

            Get("Base/Movie/MovieShowDatesByGeoLocation/{movieId}/{lat}/{lon}", call =>
                Reply.Ok(Data.ShowDates(call.Int("movieId"), Data.TheatersNear(call.Float("lat"), call.Float("lon")))));

            Get("Base/Customer/GetCustomerWatchList/{id}", call => call.ForCustomer("id", customer =>
                Reply.Ok(Data.WatchList(customer.Customer.Id).Select(Data.Movie).Where(m => m != null).Select(Data.ListItem).ToList())));

            Get("Base/Customer/GetCustomerWatchListByGroup/{id}/{lat}/{lon}", call => call.ForCustomer("id", customer =>
            {
                var nearby = Data.TheatersNear(call.Float("lat"), call.Float("lon"));
                var movies = Data.WatchList(customer.Customer.Id).Select(Data.Movie).Where(m => m != null).ToList();
                var groups = new[]
                {
                    ("Now Playing Near You", "In theatres near you now.", movies.Where(m => m.FlagNowShowing && nearby.Any(t => m.PlaysAt(t.Id)))),
                    ("Coming Soon", "We'll let you know when tickets go on sale.", movies.Where(m => m.FlagComingSoon).OrderBy(m => m.OpenDate)),
                    ("Not Playing Near You", "These movies are not showing at a theatre near you.", movies.Where(m => m.FlagNowShowing && !nearby.Any(t => m.PlaysAt(t.Id))))
                };
                return Reply.Ok(new WatchListModel
                {
                    WatchListGroups = groups.Select(g => new WatchListGroup { GroupName = g.Item1, GroupDesc = g.Item2, WatchListItems = g.Item3.Select(Data.ListItem).ToList() }).ToList()
                });
            }));

            // The customer's movie scroller (Home's recommended card): now-playing movies that
            // share a genre with the watch list and are not on it yet.
            Get("Base/Customer/CustomerMovieScroller/{id}", call => call.ForCustomer("id", customer =>
            {
                var list = Data.WatchList(customer.Customer.Id);
                var genres = list.Select(Data.Movie).Where(m => m != null).SelectMany(m => m.Genres).ToList();
                return Reply.Ok(Data.Movies.Where(m => m.FlagNowShowing && !list.Contains(m.LanrovoId) && m.Genres.Any(genres.Contains)).Select(m =>
                {
                    var item = Data.ListItem(m);
                    item.TargetPage = TargetPage.HomePage;
                    item.RecommendationText = "Now Playing";
                    return item;
                }).ToList());
            }));

            Post("Base/Customer/AddMovieToWatchList/{id}/{movieId}", call => call.ForCustomer("id", customer =>
            {
                var movie = Data.Movie(call.Int("movieId"));
                if (movie == null)
                    return Reply.Error("The movie was not found.");
                var list = Data.WatchList(customer.Customer.Id);
                if (!list.Contains(movie.LanrovoId))
                    list.Add(movie.LanrovoId);
                return Reply.Ok(Data.ListItem(movie));
            }));

            Delete("Base/Customer/RemoveMovieFromWatchList/{id}/{movieId}", call => call.ForCustomer("id", customer =>
                Reply.Ok(Data.WatchList(customer.Customer.Id).Remove(call.Int("movieId")))));
        }

        /// <summary>
        /// The movies of the category that play at any of the theatres, in the seed's order.
        /// </summary>
        private Movies MovieList(string category, List<BasicTheater> theaters) => new Movies
        {
            MovieMetaDataList = Data.Movies
                .Where(m => string.Equals(m.Category, category, StringComparison.OrdinalIgnoreCase) && theaters.Any(t => m.PlaysAt(t.Id)))
                .Select(Data.ListItem)
                .ToList()
        };

        private static List<FilterItem> Filter(IEnumerable<string> values) =>
            values.Distinct().OrderBy(v => v).Select(v => new FilterItem { Value = v, DisplayName = v }).ToList();

        private Reply MoviePromos(Call call) => Reply.Ok((Data.MoviePromos.GetValueOrDefault(call.Int("movieId")) ?? new List<PromoAd>())
            .Select(p => new PromoAd { Title = p.Title, Text = p.Text, AltText = p.AltText, ImageUrl = Data.WithBase(p.ImageUrl), TargetUrl = Data.WithBase(p.TargetUrl), ButtonUrl = Data.WithBase(p.ButtonUrl) })
            .ToList());

        private List<BasicTheater> TheatersNearZip(string zip)
        {
            var place = Data.Locate(zip);
            return place == null ? new List<BasicTheater>() : Data.TheatersNear(place.Value.Latitude, place.Value.Longitude);
        }

        /// <summary>
        /// The movie's showtimes on the route's date at each theatre that has any.
        /// </summary>
        private List<MovieShowTimes> ShowTimesAt(IEnumerable<BasicTheater> theaters, Call call) => theaters
            .Select(t => Data.MovieShowTimes(t, call.Int("movieId"), call.Date("date")))
            .Where(s => s.Showtimes.Count > 0)
            .ToList();
    }
}
