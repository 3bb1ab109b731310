// Part of the backend stand-in: the routes of the Home tab's panels (panel order, hot movie,
// featured movies, promos, bulletin, Go Now, featured rewards, the member dashboard) and the
// theatre search its nearby panel uses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class BackendServer
    {
        private const int GoNowCount = 10;

        private void AddHomeRoutes()
        {
            // The phone sends its own local time as yyyyMMddTHHmmss followed by its UTC offset.
            Get("Base/Mobile/IsDynamicHomeOrder/{timestamp}", call =>
            {
                if (!DateTime.TryParseExact(call["timestamp"].Substring(0, Math.Min(15, call["timestamp"].Length)), "yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var phoneTime))
                    return Reply.Error("The time is not valid.");
                return Reply.Ok(phoneTime.TimeOfDay >= Data.DynamicHomeOrderFrom && phoneTime.TimeOfDay <= Data.DynamicHomeOrderTo);
            });

            Get("Base/Movie/GetHotMoviePanel", call => Reply.Ok(Data.Movie(Data.HotMovieId)?.ToMini()));

            Get("Base/Mobile/MobileHomeFeaturedMovies", call => Reply.Ok(FeaturedMovies()));
            Get("Base/Mobile/MobileHomePromos", call => Reply.Ok(Data.HomePromos.Select(p => new PromoAd
            {
                Title = p.Title,
                Text = p.Text,
                AltText = p.AltText,
                ImageUrl = Data.WithBase(p.ImageUrl),
                TargetUrl = Data.WithBase(p.TargetUrl),
                ButtonUrl = Data.WithBase(p.ButtonUrl)
            }).ToList()));

            Get("Base/Mobile/MobileBulletin", call =>
            {
                var bulletin = Data.HomeBulletin;
                if (bulletin == null)
                    return Reply.Ok(null);
                return Reply.Ok(new Bulletin
                {
                    Id = bulletin.Id,
                    Type = bulletin.Type,
                    Title = bulletin.Title,
                    Description = bulletin.Description,
                    CTAButtonText = bulletin.CTAButtonText,
                    CTAButtonLinkUrl = Data.WithBase(bulletin.CTAButtonLinkUrl),
                    LastPublishedDate = bulletin.LastPublishedDate,
                    MaxViews = bulletin.MaxViews,
                    IsDismissable = bulletin.IsDismissable
                });
            });

            // The theatre's next showtimes, soonest first.
            Get("Base/Theater/GoNowShowTimes/{theaterId}", call =>
            {
                var theater = Data.Theater(call.Int("theaterId"));
                if (theater == null)
                    return Reply.Error("The theatre was not found.");
                var next = Seed.Week
                    .SelectMany(date => Data.Movies.SelectMany(movie => Data.Showtimes(theater.Id, movie.LanrovoId, date).Select(showtime => (movie, showtime))))
                    .Where(s => s.showtime.StartTime > DateTime.Now)
                    .OrderBy(s => s.showtime.StartTime)
                    .Take(GoNowCount);
                return Reply.Ok(next.Select(s => new GoNowShowtime
                {
                    LanrovoId = s.movie.LanrovoId,
                    Title = s.movie.Title,
                    HiResMoviePosterUrl = s.movie.HiResMoviePosterUrl,
                    Movie = s.movie.ToBasicMovie(),
                    Showtime = s.showtime
                }).ToList());
            });

            // The customer's tickets and food orders for shows between the two times the phone sends.
            Get("Base/Customer/TodayConfirmationsv2/{id}/{start}/{end}/{includeRefunds}", call => call.ForCustomer("id", customer =>
            {
                DateTime Time(string name) => DateTime.ParseExact(call[name].Substring(0, 15), "yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
                var (start, end) = call["start"] == "" ? (DateTime.Today, DateTime.Today.AddDays(1)) : (Time("start"), Time("end"));
                return Reply.Ok(new ConfirmationMinis
                {
                    TicketConfirmationMinis = customer.Tickets
                        .Where(t => t.StartTime >= start && t.StartTime <= end)
                        .Select(t => t.ToMini(Data, customer.Customer.Email))
                        .ToList(),
                    ConcessionConfirmationMinis = customer.FoodOrders
                        .Where(f => f.StartTime >= start && f.StartTime <= end)
                        .Select(f => f.ToMini(Data, customer.Customer.Email))
                        .ToList()
                });
            }));

            // shared with Movies: a movie's id from the title in its web address.
            Get("Base/Movie/GetMovie/{urlTitle}", call =>
            {
                var movie = Data.Movies.FirstOrDefault(m => string.Equals(string.Join("-", m.Title.ToLowerInvariant().Split(' ')), call["urlTitle"], StringComparison.OrdinalIgnoreCase));
                return Reply.Ok(movie?.LanrovoId ?? 0);
            });

        }

        private FeaturedMoviesModel FeaturedMovies() =>
            new FeaturedMoviesModel { Movies = Data.FeaturedMovieIds.Select(id => Data.Movie(id).ToBasicMovie()).ToList() };
    }
}
