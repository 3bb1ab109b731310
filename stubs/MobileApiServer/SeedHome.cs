// Part of the backend stand-in: the data of the Home tab's panels (seed/home.json) and the
// customers' own Home data (tickets for today, gift cards, watch list).
using System;
using System.Collections.Generic;
using System.Linq;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class Seed
    {
        /// <summary>
        /// The hours of the phone's day in which Home shows its panels in the dynamic order.
        /// </summary>
        public TimeSpan DynamicHomeOrderFrom { get; set; }
        public TimeSpan DynamicHomeOrderTo { get; set; }

        /// <summary>
        /// The movie of the hot-movie panel; 0 for none.
        /// </summary>
        public int HotMovieId { get; set; }
        public List<int> FeaturedMovieIds { get; set; } = new List<int>();
        public List<PromoAd> HomePromos { get; set; } = new List<PromoAd>();
        public Bulletin HomeBulletin { get; set; }

        /// <summary>
        /// Buy-x-get-y offers by movie id.
        /// </summary>
        public Dictionary<int, BxGyPromo> BxGyPromos { get; set; } = new Dictionary<int, BxGyPromo>();
    }

    public sealed partial class SeedCustomer
    {
        public List<SeedTicket> Tickets { get; set; } = new List<SeedTicket>();
    }

    /// <summary>
    /// Tickets a customer bought, for a show starting the given minutes after the backend started.
    /// </summary>
    public sealed partial class SeedTicket
    {
        private static readonly DateTime Started = DateTime.Now;

        public long Confirmation { get; set; }
        public int TheaterId { get; set; }
        public int MovieId { get; set; }
        public int StartsInMinutes { get; set; }
        public string Seats { get; set; }
        public int Quantity { get; set; }

        public DateTime StartTime
        {
            get
            {
                var start = Started.AddMinutes(StartsInMinutes);
                return start.Date.AddHours(start.Hour).AddMinutes(start.Minute / 5 * 5);
            }
        }

        public TicketConfirmationMini ToMini(Seed seed, string email)
        {
            var theater = seed.Theater(TheaterId);
            var movie = seed.Movie(MovieId);
            return new TicketConfirmationMini
            {
                Confirmation = Confirmation,
                Email = email,
                OrderNumber = Confirmation.ToString(),
                TheaterId = theater.Id,
                TheaterName = theater.Name,
                IsConcessionsEnabled = theater.IsConcessionsEnabled,
                IsRefund = Refunded,
                PennyTransactionId = (int)Confirmation,
                TransactionDate = DateTime.Today,
                ShowtimeMinis = new List<ConfirmationShowtimeMini>
                {
                    new ConfirmationShowtimeMini
                    {
                        Title = movie.Title,
                        StartTime = StartTime,
                        PrintType = movie.PrintTypes[0],
                        MovieId = movie.LanrovoId,
                        MovieImageUrl = movie.HiResMoviePosterUrl,
                        MovieStillLargeImageUrl = movie.PrimaryMovieStill,
                        SeatsString = string.Join(", ", Lines(seed).Select(l => l.Seat).Where(seat => !string.IsNullOrEmpty(seat))),
                        TotalTickets = Quantity,
                        AuditoriumName = "4"
                    }
                }
            };
        }
    }
}
