// Part of the backend stand-in: the data of ticket and food orders (seed/tickets.json): ticket
// prices, the food menu, the festival of the special-event passes, and the orders themselves,
// kept on the customer who placed them or, for guests, by e-mail.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class Seed
    {
        public List<TicketPricev2> TicketPrices { get; set; } = new List<TicketPricev2>();
        public List<ConcessionItem> Menu { get; set; } = new List<ConcessionItem>();
        public SeedFestival Festival { get; set; }
        public long NextConfirmation { get; set; } = 880020001;

        /// <summary>
        /// Orders placed without an account, by e-mail.
        /// </summary>
        public Dictionary<string, SeedCustomer> Guests { get; set; } = new Dictionary<string, SeedCustomer>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The customer or guest whose orders go to the e-mail address.
        /// </summary>
        public SeedCustomer Buyer(string email)
        {
            var customer = CustomerByEmail(email);
            if (customer != null)
                return customer;
            if (!Guests.TryGetValue(email, out customer))
                Guests[email] = customer = new SeedCustomer { Customer = new Customer { Email = email } };
            return customer;
        }

        public IEnumerable<SeedCustomer> Buyers => Customers.Concat(Guests.Values);

        public (SeedCustomer Buyer, SeedTicket Ticket) TicketOrder(long confirmation) => Buyers
            .SelectMany(b => b.Tickets.Select(t => (b, t)))
            .FirstOrDefault(o => o.t.Confirmation == confirmation);

        public (SeedCustomer Buyer, SeedFoodOrder Order) FoodOrder(long confirmation) => Buyers
            .SelectMany(b => b.FoodOrders.Select(f => (b, f)))
            .FirstOrDefault(o => o.f.Confirmation == confirmation);

        /// <summary>
        /// Seats already sold for the show, other than the given order's.
        /// </summary>
        public HashSet<string> TakenSeats(int theaterId, int movieId, DateTime start, long exceptConfirmation = 0) => Buyers
            .SelectMany(b => b.Tickets)
            .Where(t => !t.Refunded && t.TheaterId == theaterId && t.MovieId == movieId && t.StartTime == start && t.Confirmation != exceptConfirmation)
            .SelectMany(t => t.SeatList)
            .ToHashSet();
    }

    public sealed partial class SeedCustomer
    {
        public List<SeedFoodOrder> FoodOrders { get; set; } = new List<SeedFoodOrder>();
        public int FestivalPasses { get; set; }
    }

    /// <summary>
    /// A special-event series sold as passes, opening with one showing.
    /// </summary>
    public sealed class SeedFestival
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Body { get; set; }
        public string ImageUrl { get; set; }
        public int TheaterId { get; set; }
        public int MovieId { get; set; }
        public int OpensInDays { get; set; }
        public decimal PassPrice { get; set; }
        public int MaxPasses { get; set; }
    }

    public sealed partial class SeedTicket
    {
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public List<ConfirmationTicket> TicketTypes { get; set; }
        public DateTime PurchaseDate { get; set; } = DateTime.Today;
        public bool Refunded { get; set; }
        public DateTime RefundDate { get; set; }
        public bool IsSpecialEvent { get; set; }
        public int PointsEarned { get; set; }

        [JsonIgnore]
        public IEnumerable<string> SeatList => (Seats ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

        /// <summary>
        /// Sets the minutes from the backend's start so that the show starts at the given time.
        /// </summary>
        public void StartAt(DateTime start) => StartsInMinutes = (int)Math.Ceiling((start - Started).TotalMinutes);

        public List<ConfirmationTicket> Lines(Seed seed) => TicketTypes ?? new List<ConfirmationTicket>
        {
            new ConfirmationTicket { TicketType = seed.TicketPrices[0].Name, Quantity = Quantity, TicketPrice = seed.TicketPrices[0].OriginalPrice, Seat = Seats }
        };

        public decimal Amount(Seed seed) => Lines(seed).Sum(l => l.Quantity * (l.TicketPrice ?? 0));

        public TicketConfirmation ToConfirmation(Seed seed, string email)
        {
            var theater = seed.Theater(TheaterId);
            var movie = seed.Movie(MovieId);
            var amount = Amount(seed);
            var payments = new List<Payment> { new Payment { PaymentType = "Visa", CardNumber = "1111", Amount = amount } };
            var showtime = new ConfirmationShowtime
            {
                Title = movie.Title,
                StartTime = StartTime,
                PrintType = movie.PrintTypes[0],
                Tickets = Lines(seed),
                MovieId = movie.LanrovoId,
                MovieImageUrl = movie.HiResMoviePosterUrl,
                MovieStillLargeImageUrl = movie.PrimaryMovieStill,
                AuditoriumName = "4",
                AuditoriumNumber = 4,
                Rating = movie.MpaaRating
            };
            var festival = seed.Festival;
            return new TicketConfirmation
            {
                Confirmation = Confirmation,
                Email = email,
                OrderNumber = Confirmation.ToString(),
                TransactionDate = PurchaseDate,
                Amount = amount,
                Payments = payments,
                LoyaltyConfirmation = new LoyaltyConfirmation { TotalMessage = PointsEarned > 0 ? $"You earned {PointsEarned} points with this purchase." : "", LoyaltyResultMessages = new List<LoyaltyResultMessage>() },
                IsRefund = Refunded,
                RefundDate = RefundDate,
                Refunds = Refunded
                    ? new List<RefundConfirmation> { new RefundConfirmation { RefundDate = RefundDate, RefundTotal = amount, Payments = payments, Showtimes = new List<ConfirmationShowtime> { showtime } } }
                    : new List<RefundConfirmation>(),
                Theater = theater,
                Showtimes = new List<ConfirmationShowtime> { showtime },
                PennyTransactionId = (int)Confirmation,
                IsSpecialEvent = IsSpecialEvent,
                SpecialEvent = IsSpecialEvent && festival != null
                    ? new SpecialEvent { Title = festival.Name, Body = festival.Body, CTAText = "Back to series", SpecialEventBackgroundImage = seed.WithBase(festival.ImageUrl) }
                    : null
            };
        }
    }

    /// <summary>
    /// Food and drink ordered for a show, picked up before it starts.
    /// </summary>
    public sealed class SeedFoodOrder
    {
        public long Confirmation { get; set; }
        public long TicketConfirmation { get; set; }
        public int TheaterId { get; set; }
        public int MovieId { get; set; }
        public DateTime StartTime { get; set; }
        public List<ConcessionItem> Items { get; set; } = new List<ConcessionItem>();
        public DateTime PurchaseDate { get; set; } = DateTime.Today;
        public bool Refunded { get; set; }
        public DateTime RefundDate { get; set; }

        public DateTime PickupTime => StartTime.AddMinutes(-15);

        public decimal Amount => Items.Sum(i => i.ProductSubTotal);

        public ConcessionConfirmation ToConfirmation(Seed seed, string email)
        {
            var movie = seed.Movie(MovieId);
            var payments = new List<Payment> { new Payment { PaymentType = "Visa", CardNumber = "1111", Amount = Amount } };
            return new ConcessionConfirmation
            {
                Confirmation = Confirmation,
                Email = email,
                OrderNumber = Confirmation.ToString(),
                TransactionDate = PurchaseDate,
                Amount = Amount,
                Payments = payments,
                LoyaltyConfirmation = new LoyaltyConfirmation { TotalMessage = "", LoyaltyResultMessages = new List<LoyaltyResultMessage>() },
                IsRefund = Refunded,
                RefundDate = RefundDate,
                Refunds = Refunded
                    ? new List<RefundConfirmation> { new RefundConfirmation { RefundDate = RefundDate, RefundTotal = Amount, Payments = payments, ConcessionItems = Items } }
                    : new List<RefundConfirmation>(),
                Theater = seed.Theater(TheaterId),
                Title = movie.Title,
                MovieImageUrl = movie.HiResMoviePosterUrl,
                StartTime = StartTime,
                ConcessionItems = Items,
                ConcessionInstructionHeader = "Pick up at the counter",
                ConcessionInstruction = "Show your pickup code at the concession stand.",
                ConcessionFulfillmentMessage = $"Ready for pickup at {PickupTime:HH:mm}",
                PickupTime = PickupTime
            };
        }

        public ConcessionConfirmationMini ToMini(Seed seed, string email)
        {
            var movie = seed.Movie(MovieId);
            var theater = seed.Theater(TheaterId);
            return new ConcessionConfirmationMini
            {
                Confirmation = Confirmation,
                Email = email,
                OrderNumber = Confirmation.ToString(),
                TheaterId = theater.Id,
                TheaterName = theater.Name,
                Title = movie.Title,
                IsRefund = Refunded,
                MovieImageUrl = movie.HiResMoviePosterUrl,
                StartTime = StartTime,
                ConcessionsString = string.Join(", ", Items.Select(i => $"{i.Quantity} {i.ProductVariantName}")),
                ConcessionFulfillmentMessage = $"Ready for pickup at {PickupTime:HH:mm}",
                PickupTime = PickupTime,
                TransactionDate = PurchaseDate
            };
        }
    }
}
