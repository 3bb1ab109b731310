// Part of the backend stand-in: the Base/Theater/ routes (search by place or position, a theatre,
// its amenities, promos, bulletins, featured movies, show dates and showtimes) and the customer's
// favourite theatres.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class BackendServer
    {
        private void AddTheaterRoutes()
        {
            Get("Base/Theater/SearchByCityStateZip/{cityStateZip}/{radius}/{max}", call =>
            {
                var point = Data.Locate(Uri.UnescapeDataString(call["cityStateZip"]));
                return Reply.Ok(new TheaterSearchResults
                {
                    Theaters = point == null ? new List<BasicTheater>()
                        : Data.TheatersNear(point.Value.Latitude, point.Value.Longitude, call.Float("radius"), call.Int("max"))
                });
            });

            Get("Base/Theater/SearchByGeoCoordinates/{lat}/{lon}/{radius}/{max}", call => Reply.Ok(new TheaterSearchResults
            {
                Theaters = Data.TheatersNear(call.Float("lat"), call.Float("lon"), call.Float("radius"), call.Int("max"))
            }));

            Get("Base/Theater/Amenities/{theaterId}", call => ForTheater(call, theater => Reply.Ok(new TheaterAmenitiesModel
            {
                Amenities = Data.TheaterAmenities.Where(a => a.TheaterIds.Contains(theater.Id)).Select(a => new TheaterAmenity
                {
                    Name = a.Item.Name,
                    Description = a.Item.Description,
                    LargePhotoUrl = Data.WithBase(a.Item.LargePhotoUrl),
                    LargeModalPhotoUrl = Data.WithBase(a.Item.LargeModalPhotoUrl)
                }).ToList()
            })));

            Get("Base/Theater/TheaterPromos/{theaterId}/{customerId}", call => TheaterPromos(call));
            Get("Base/Theater/TheaterPromosCS/{theaterId}", call => TheaterPromos(call));

            Get("Base/Theater/GetTheaterBulletins/{theaterId}", call => ForTheater(call, theater =>
                Reply.Ok(Data.TheaterBulletins.Where(b => b.TheaterIds.Contains(theater.Id)).Select(b => b.Item).ToList())));

            Get("Base/Theater/FeaturedMovies/{theaterId}/{customerId}", call => FeaturedMovies(call));
            Get("Base/Theater/FeaturedMoviesCS/{theaterId}", call => FeaturedMovies(call));

            // The movie's show dates are shared with Movies.
            Get("Base/Theater/ShowDates/{theaterId}/{movieId}", call => ForTheater(call, theater => Reply.Ok(Seed.Week
                .Where(date => call["movieId"] == ""
                    ? Data.Playing(theater.Id, date).Count > 0
                    : Data.Showtimes(theater.Id, call.Int("movieId"), date).Count > 0)
                .ToList())));

            Get("Base/Theater/TheaterShowTimes/{theaterId}/{date}", call => ForTheater(call, theater =>
            {
                var date = call.Date("date");
                var playing = Data.Playing(theater.Id, date);
                return Reply.Ok(new TheaterShowTimes
                {
                    Movies = playing.Select(p => p.Movie.ToBasicMovie()).ToList(),
                    ShowtimesByMovieIds = playing.Select(p => new ShowtimesByMovieId
                    {
                        MovieId = p.Movie.LanrovoId,
                        BxGyPromo = Data.BxGyPromos.TryGetValue(p.Movie.LanrovoId, out var promo)
                            ? new BxGyPromo { BxGyTitle = promo.BxGyTitle, BxGyDescription = promo.BxGyDescription, BxGyPromotionCode = promo.BxGyPromotionCode, CTAUrl = Data.WithBase(promo.CTAUrl) }
                            : null,
                        // Grouped by print type with its format, as for the movie.
                        ShowtimesByPrintType = Data.MovieShowTimes(theater, p.Movie.LanrovoId, date).Showtimes
                    }).ToList()
                });
            }));

            Get("Base/Theater/{theaterId}", call => ForTheater(call, theater => Reply.Ok(Data.TheaterCopy(theater))));

            Post("Base/Customer/AddFavorite/{id}/{theaterId}", call => call.ForCustomer("id", customer => ForTheater(call, theater =>
            {
                var favorites = customer.Customer.FavoriteTheaters;
                if (!favorites.Any(f => f.Id == theater.Id))
                {
                    var favorite = JsonConvert.DeserializeObject<FavoriteTheater>(JsonConvert.SerializeObject(Data.TheaterCopy(theater)));
                    favorite.Rank = favorites.Count + 1;
                    favorites.Add(favorite);
                    customer.Customer.ProfileUpdateDate = DateTime.UtcNow;
                }
                return Reply.Ok(true);
            })));

            Post("Base/Customer/RemoveFavorite/{id}/{theaterId}", call => call.ForCustomer("id", customer =>
            {
                var favorites = customer.Customer.FavoriteTheaters;
                var removed = favorites.RemoveAll(f => f.Id == call.Int("theaterId")) > 0;
                for (int i = 0; i < favorites.Count; i++)
                    favorites[i].Rank = i + 1;
                customer.Customer.ProfileUpdateDate = DateTime.UtcNow;
                return Reply.Ok(removed);
            }));
        }

        /// <summary>
        /// Runs the handler for the theatre the route names; an unknown theatre is an error.
        /// </summary>
        private Reply ForTheater(Call call, Func<BasicTheater, Reply> handler)
        {
            var theater = Data.Theater(call.Int("theaterId"));
            return theater == null ? Reply.Error("The theatre was not found.") : handler(theater);
        }

        private Reply TheaterPromos(Call call) => ForTheater(call, theater => Reply.Ok(Data.TheaterPromos
            .Where(p => p.TheaterIds.Contains(theater.Id))
            .Select(p => new PromoAd
            {
                Title = p.Item.Title,
                Text = p.Item.Text,
                AltText = p.Item.AltText,
                ImageUrl = Data.WithBase(p.Item.ImageUrl),
                TargetUrl = Data.WithBase(p.Item.TargetUrl),
                ButtonUrl = Data.WithBase(p.Item.ButtonUrl)
            }).ToList()));

        /// <summary>
        /// The movies a theatre plays this week, newest first.
        /// </summary>
        private Reply FeaturedMovies(Call call) => ForTheater(call, theater => Reply.Ok(new FeaturedMoviesModel
        {
            Movies = Data.Movies
                .Where(m => Seed.Week.Any(date => Data.Showtimes(theater.Id, m.LanrovoId, date).Count > 0))
                .OrderByDescending(m => m.OpenDate)
                .Select(m => m.ToBasicMovie())
                .ToList()
        }));
    }
}
