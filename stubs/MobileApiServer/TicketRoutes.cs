// Part of the backend stand-in: tickets and food. The routes the app reads orders with
// (confirmations, prices, upcoming tickets, purchase history, special-event passes, the food
// upsell) and the web pages it opens for paying: the seat map (buy or change seats), the legacy
// ticket selector, food and drink, refunds and festival passes. Each page is plain HTML whose
// links complete the order or change, record it in the data, and lead to the address the app's
// page waits for.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class BackendServer
    {
        private const string GuestEmail = "guest@example.com";
        private const int PointsPerTicket = 100;
        private static readonly string[] SeatNames = new[] { "F", "G" }.SelectMany(row => Enumerable.Range(1, 8).Select(n => $"{row}{n}")).ToArray();

        /// <summary>
        /// Carts already paid, so loading a payment page again does not order twice.
        /// </summary>
        private readonly Dictionary<string, long> _paidCarts = new Dictionary<string, long>();

        private void AddTicketRoutes()
        {
            Get("Base/Customer/Confirmation/{email}/{confirmation}", call =>
            {
                var (buyer, ticket) = Data.TicketOrder(call.Long("confirmation"));
                if (ticket == null || !string.Equals(buyer.Customer.Email, call["email"], StringComparison.OrdinalIgnoreCase))
                    return Reply.Error("The order was not found.");
                return Reply.Ok(ticket.ToConfirmation(Data, buyer.Customer.Email));
            });

            Get("Base/Customer/ConcessionConfirmation/{email}/{confirmation}", call =>
            {
                var (buyer, order) = Data.FoodOrder(call.Long("confirmation"));
                if (order == null || !string.Equals(buyer.Customer.Email, call["email"], StringComparison.OrdinalIgnoreCase))
                    return Reply.Error("The order was not found.");
                return Reply.Ok(order.ToConfirmation(Data, buyer.Customer.Email));
            });

            Post("Base/Customer/TicketPricesv3", call =>
            {
                var request = call.BodyAs<TicketPricesRequest>();
                var (theater, movie, showtime) = Data.FindShowtime(request.ShowtimeId);
                if (showtime == null || theater.Id != request.TheaterId || movie.LanrovoId != request.MovieId)
                    return Reply.Error("The showtime is not on sale.");
                return Reply.Ok(new TicketPriceInfo
                {
                    TicketPrices = Data.TicketPrices,
                    MaxTicketPrice = Data.TicketPrices.Max(p => p.OriginalPrice)
                });
            });

            Get("Base/Customer/UpcomingTickets/{id}", call => call.ForCustomer("id", customer => Reply.Ok(new ConfirmationMinis
            {
                TicketConfirmationMinis = customer.Tickets.Where(t => !t.Refunded && t.StartTime > DateTime.Now).OrderBy(t => t.StartTime).Select(t => t.ToMini(Data, customer.Customer.Email)).ToList(),
                ConcessionConfirmationMinis = customer.FoodOrders.Where(f => !f.Refunded && f.StartTime > DateTime.Now).Select(f => f.ToMini(Data, customer.Customer.Email)).ToList()
            })));

            // Newest first, a page at a time.
            Get("Base/Customer/PurchaseHistoryMini/{id}/{skip}/{take}", call => call.ForCustomer("id", customer =>
            {
                var orders = customer.Tickets.Select(t => (t.Confirmation, Ticket: t, Food: (SeedFoodOrder)null))
                    .Concat(customer.FoodOrders.Select(f => (f.Confirmation, Ticket: (SeedTicket)null, Food: f)))
                    .OrderByDescending(o => o.Confirmation)
                    .Skip(Math.Max(0, call.Int("skip")))
                    .Take(Math.Max(0, call.Int("take")))
                    .ToList();
                return Reply.Ok(new PurchaseHistoryMini
                {
                    TicketConfirmationMinis = orders.Where(o => o.Ticket != null).Select(o => o.Ticket.ToMini(Data, customer.Customer.Email)).ToList(),
                    ConcessionConfirmationMinis = orders.Where(o => o.Food != null).Select(o => o.Food.ToMini(Data, customer.Customer.Email)).ToList(),
                    SubscriptionConfirmationMinis = new List<SubscriptionConfirmationMini>()
                });
            }));

            Get("Base/Customer/GetCustomerSpecialEventInfo/{id}", call => call.ForCustomer("id", customer => Reply.Ok(PassInfo(customer))));

            Get("Base/Customer/SpecialEventConfirmation/{email}/{confirmation}", call =>
            {
                var (buyer, ticket) = Data.TicketOrder(call.Long("confirmation"));
                if (ticket == null || !ticket.IsSpecialEvent || !string.Equals(buyer.Customer.Email, call["email"], StringComparison.OrdinalIgnoreCase))
                    return Reply.Ok(null);
                return Reply.Ok(new SpecialEventConfirmation { CustomerSpecialEventInfo = PassInfo(buyer) });
            });

            // The customer's next show at a theatre that serves food, when no food is ordered for it yet.
            Get("Base/Customer/UpsellSiatPanel/{id}", call => call.ForCustomer("id", customer =>
            {
                var ticket = customer.Tickets
                    .Where(t => !t.Refunded && !t.IsSpecialEvent && t.StartTime > DateTime.Now && Data.Theater(t.TheaterId).IsConcessionsEnabled)
                    .Where(t => customer.FoodOrders.All(f => f.Refunded || f.TicketConfirmation != t.Confirmation))
                    .OrderBy(t => t.StartTime)
                    .FirstOrDefault();
                if (ticket == null)
                    return Reply.Ok(null);
                var confirmation = ticket.ToConfirmation(Data, customer.Customer.Email);
                return Reply.Ok(new UpsellSiatPanel
                {
                    Header = "Skip the Line",
                    OfferText = $"Order food and drink for {confirmation.Showtimes[0].Title} now and pick it up when you arrive.",
                    UpsellPanelCTAText = "Order Food & Drink",
                    PennyTransactionId = confirmation.PennyTransactionId,
                    BasicTheater = confirmation.Theater,
                    ConfirmationShowtime = confirmation.Showtimes[0]
                });
            }));

            Get("TicketSeatMap/Mobile", call => SeatMap(call, "/TicketSeatMap/Mobile"));
            Get("TicketSelector.aspx", call => SeatMap(call, "/TicketSelector.aspx"));
            Get("TicketSeatMap/Pay", call => PayForTickets(call));
            Get("TicketSeatMap/ChangeSeats", call => ChangeSeats(call));
            Get("TicketSeatMap/{done}", call => Page("Seats", "<p>You can close this page.</p>"));
            Get("refund/mobile", call => RefundPage(call));
            Get("refund/Complete", call => CompleteRefund(call));
            Get("refund/Confirmation/{confirmation}", call => Page("Refund", "<p>Your refund is complete.</p>"));
            Get("account/purchases", call => Page("Purchases", "<p>Your purchases.</p>"));
            Get("food-and-drink/mobile", call => FoodMenu(call));
            Get("food-and-drink/Pay", call => PayForFood(call));
            Get("specialevent/mobile", call => PassesPage(call));
            Get("specialevent/Pay", call => PayForPasses(call));
        }

        private CustomerSpecialEventInfo PassInfo(SeedCustomer customer)
        {
            var festival = Data.Festival;
            if (festival == null || customer.FestivalPasses == 0)
                return new CustomerSpecialEventInfo();
            return new CustomerSpecialEventInfo
            {
                SpecialEventId = festival.Id,
                SpecialEventName = festival.Name,
                ImageUrl = Data.WithBase(festival.ImageUrl),
                PassQuantity = customer.FestivalPasses,
                TheaterName = Data.Theater(festival.TheaterId).Name
            };
        }

        #region Web pages

        private static Reply Page(string title, string body) =>
            Reply.Html($"<!DOCTYPE html><html><head><title>{Encode(title)}</title></head><body><h1>{Encode(title)}</h1>{body}</body></html>");

        private static string Encode(string text) => WebUtility.HtmlEncode(text);

        private static string Link(string href, string text) => $"<p><a href=\"{Encode(href)}\">{Encode(text)}</a></p>";

        private static string Money(decimal amount) => "$" + amount.ToString("0.00", CultureInfo.InvariantCulture);

        /// <summary>
        /// The address with one query value set (or removed when empty).
        /// </summary>
        private static string With(Call call, string path, string name, string value)
        {
            var query = call.Context.Request.Query
                .Where(q => !string.Equals(q.Key, name, StringComparison.OrdinalIgnoreCase))
                .SelectMany(q => q.Value.Select(v => $"{q.Key}={Uri.EscapeDataString(v ?? "")}"))
                .ToList();
            if (!string.IsNullOrEmpty(value))
                query.Add($"{name}={Uri.EscapeDataString(value)}");
            return path + "?" + string.Join("&", query);
        }

        /// <summary>
        /// The first of the query values that is present.
        /// </summary>
        private static string Value(Call call, params string[] names) =>
            names.Select(name => call.Query(name)).FirstOrDefault(v => !string.IsNullOrEmpty(v)) ?? "";

        /// <summary>
        /// The signed-in customer the page was opened for; null for a guest; an error text when
        /// the page carries a customer whose session is not good.
        /// </summary>
        private (SeedCustomer Customer, string Error) PageCustomer(Call call)
        {
            var id = Value(call, "CustomerId", "customer_id");
            if (string.IsNullOrEmpty(id) || id == "0")
                return (null, null);
            var customer = Tokens.Customer(Data, Value(call, "Token", "token"));
            if (customer == null || customer.Customer.Id.ToString(CultureInfo.InvariantCulture) != id)
                return (null, "Your session has expired. Please sign in again.");
            return (customer, null);
        }

        private static List<string> SelectedSeats(Call call) =>
            call.Query("Seats").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Distinct().ToList();

        /// <summary>
        /// Ticket types and counts picked in the app (legacy selector), or null when the seats
        /// set the count.
        /// </summary>
        private List<ConfirmationTicket> PickedTickets(Call call)
        {
            var products = call.Context.Request.Query["product_id"];
            var quantities = call.Context.Request.Query["quantity"];
            if (products.Count == 0)
                return null;
            return products.Select((id, i) => (Price: Data.TicketPrices.FirstOrDefault(p => p.ProductId.ToString(CultureInfo.InvariantCulture) == id), Count: int.TryParse(quantities[i], out var n) ? n : 0))
                .Where(p => p.Price != null && p.Count > 0)
                .Select(p => new ConfirmationTicket { TicketType = p.Price.Name, Quantity = p.Count, TicketPrice = p.Price.OriginalPrice })
                .ToList();
        }

        private Reply SeatMap(Call call, string path)
        {
            var (customer, error) = PageCustomer(call);
            if (error != null)
                return Page("Seats", $"<p>{Encode(error)}</p>");
            var change = long.TryParse(call.Query("ConfirmationNumber"), out var number) && number > 0;
            return change ? ChangeSeatMap(call, path, customer, number) : BuySeatMap(call, path, customer);
        }

        private Reply BuySeatMap(Call call, string path, SeedCustomer customer)
        {
            var (theater, movie, showtime) = Data.FindShowtime(int.TryParse(Value(call, "ShowtimeId", "showtime_id"), out var id) ? id : -1);
            if (showtime == null || showtime.StartTime <= DateTime.Now)
                return Page("Seats", "<p>This showtime is no longer on sale.</p>");

            var picked = PickedTickets(call);
            var count = picked?.Sum(t => t.Quantity);
            var selected = SelectedSeats(call);
            var taken = Data.TakenSeats(theater.Id, movie.LanrovoId, showtime.StartTime);
            var body = $"<p>{Encode(movie.Title)}</p><p>{Encode(theater.Name)}, {showtime.StartTime.ToString("ddd M/d HH:mm", CultureInfo.InvariantCulture)}</p>";
            body += picked == null
                ? $"<p>{Data.TicketPrices[0].Name} {Money(Data.TicketPrices[0].OriginalPrice)} each. Choose your seats.</p>"
                : $"<p>{Encode(string.Join(", ", picked.Select(t => $"{t.Quantity} {t.TicketType}")))}: choose {count} seats.</p>";
            body += SeatLinks(call, path, taken, selected);

            var lines = picked ?? new List<ConfirmationTicket> { new ConfirmationTicket { TicketType = Data.TicketPrices[0].Name, Quantity = selected.Count, TicketPrice = Data.TicketPrices[0].OriginalPrice } };
            var total = lines.Sum(t => t.Quantity * (t.TicketPrice ?? 0));
            if (selected.Count > 0 && (count == null || count == selected.Count))
            {
                body += $"<p>Receipt to {Encode(customer?.Customer.Email ?? GuestEmail)}</p>";
                var pay = With(call, "/TicketSeatMap/Pay", "Cart", Guid.NewGuid().ToString("N"));
                body += Link(pay, $"Pay {Money(total)} for {selected.Count} tickets");
            }
            else if (count != null && selected.Count > count)
                body += $"<p>You chose more seats than tickets. Remove {selected.Count - count} seats.</p>";
            return Page("Choose Seats", body);
        }

        private string SeatLinks(Call call, string path, HashSet<string> taken, List<string> selected)
        {
            var body = "";
            foreach (var seat in SeatNames)
            {
                if (taken.Contains(seat))
                    body += $"<p>{seat} (taken)</p>";
                else if (selected.Contains(seat))
                    body += Link(With(call, path, "Seats", string.Join(",", selected.Where(s => s != seat))), $"{seat} (selected)");
                else
                    body += Link(With(call, path, "Seats", string.Join(",", selected.Append(seat))), seat);
            }
            return body + $"<p>Selected: {Encode(selected.Count == 0 ? "none" : string.Join(", ", selected))}</p>";
        }

        private Reply PayForTickets(Call call)
        {
            var (customer, error) = PageCustomer(call);
            if (error != null)
                return Page("Payment", $"<p>{Encode(error)}</p>");
            var email = customer?.Customer.Email ?? GuestEmail;
            if (!_paidCarts.TryGetValue(call.Query("Cart"), out var confirmation))
            {
                var (theater, movie, showtime) = Data.FindShowtime(int.TryParse(Value(call, "ShowtimeId", "showtime_id"), out var id) ? id : -1);
                if (showtime == null || showtime.StartTime <= DateTime.Now)
                    return Page("Payment", "<p>This showtime is no longer on sale.</p>");
                var selected = SelectedSeats(call);
                var picked = PickedTickets(call);
                if (selected.Count == 0 || (picked != null && picked.Sum(t => t.Quantity) != selected.Count))
                    return Page("Payment", "<p>Choose one seat for each ticket.</p>");
                if (selected.Any(Data.TakenSeats(theater.Id, movie.LanrovoId, showtime.StartTime).Contains))
                    return Page("Payment", "<p>Someone else just bought one of your seats. Please choose again.</p>");

                var seats = string.Join(", ", selected);
                var lines = picked ?? new List<ConfirmationTicket> { new ConfirmationTicket { TicketType = Data.TicketPrices[0].Name, Quantity = selected.Count, TicketPrice = Data.TicketPrices[0].OriginalPrice } };
                var seated = 0;
                foreach (var line in lines)
                {
                    line.Seat = string.Join(", ", selected.Skip(seated).Take(line.Quantity));
                    seated += line.Quantity;
                }
                var ticket = new SeedTicket { Confirmation = Data.NextConfirmation++, TheaterId = theater.Id, MovieId = movie.LanrovoId, Seats = seats, Quantity = selected.Count, TicketTypes = lines };
                ticket.StartAt(showtime.StartTime);
                if (customer != null)
                    customer.Points += ticket.PointsEarned = PointsPerTicket * selected.Count;
                (customer ?? Data.Buyer(email)).Tickets.Add(ticket);
                _paidCarts[call.Query("Cart")] = confirmation = ticket.Confirmation;
            }
            return Page("Payment Accepted", $"<p>Order {confirmation} is paid.</p>"
                + Link($"/mobileappconfirmation.aspx?email={email}&cnum={confirmation}", "View your confirmation"));
        }

        private Reply ChangeSeatMap(Call call, string path, SeedCustomer customer, long number)
        {
            var (buyer, ticket) = Data.TicketOrder(number);
            var refusal = SeatChangeRefusal(customer, buyer, ticket);
            if (refusal != null)
                return Page("Change Seats", $"<p>{Encode(refusal)}</p>" + Link("/TicketSeatMap/seatSwapCancel", "Keep my seats"));

            var selected = SelectedSeats(call);
            var taken = Data.TakenSeats(ticket.TheaterId, ticket.MovieId, ticket.StartTime, ticket.Confirmation);
            var body = $"<p>Your seats: {Encode(ticket.Seats)}. Choose {ticket.Quantity} new seats.</p>" + SeatLinks(call, path, taken, selected);
            if (selected.Count == ticket.Quantity)
                body += Link(With(call, "/TicketSeatMap/ChangeSeats", "Seats", string.Join(",", selected)), "Confirm new seats");
            else if (selected.Count > ticket.Quantity)
                body += $"<p>Your order has {ticket.Quantity} tickets. Remove {selected.Count - ticket.Quantity} seats.</p>";
            return Page("Change Seats", body + Link("/TicketSeatMap/seatSwapCancel", "Keep my seats"));
        }

        private static string SeatChangeRefusal(SeedCustomer customer, SeedCustomer buyer, SeedTicket ticket)
        {
            if (ticket == null || (customer != null && buyer != customer))
                return "We could not find this order.";
            if (ticket.Refunded)
                return "This order was refunded.";
            if (ticket.IsSpecialEvent)
                return "Festival passes have no reserved seats.";
            if (ticket.StartTime <= DateTime.Now)
                return "Seats can no longer be changed: the show has started.";
            return null;
        }

        private Reply ChangeSeats(Call call)
        {
            var (customer, error) = PageCustomer(call);
            if (error != null)
                return Page("Change Seats", $"<p>{Encode(error)}</p>");
            var (buyer, ticket) = Data.TicketOrder(long.TryParse(call.Query("ConfirmationNumber"), out var number) ? number : -1);
            var refusal = SeatChangeRefusal(customer, buyer, ticket);
            var selected = SelectedSeats(call);
            if (refusal == null && selected.Count != ticket.Quantity)
                refusal = $"Choose {ticket.Quantity} seats.";
            if (refusal == null && selected.Any(Data.TakenSeats(ticket.TheaterId, ticket.MovieId, ticket.StartTime, ticket.Confirmation).Contains))
                refusal = "Someone else just bought one of your seats. Please choose again.";
            if (refusal != null)
                return Page("Change Seats", $"<p>{Encode(refusal)}</p>" + Link("/TicketSeatMap/seatSwapCancel", "Keep my seats"));

            ticket.Seats = string.Join(", ", selected);
            var seated = 0;
            ticket.TicketTypes = ticket.Lines(Data).Select(l => new ConfirmationTicket { TicketType = l.TicketType, Quantity = l.Quantity, TicketPrice = l.TicketPrice, Seat = string.Join(", ", selected.Skip((seated += l.Quantity) - l.Quantity).Take(l.Quantity)) }).ToList();
            return Page("Seats Changed", $"<p>Your new seats are {Encode(ticket.Seats)}.</p>"
                + Link("/TicketSeatMap/seatSwapCompleteMovies", "Browse Movies")
                + Link("/TicketSeatMap/seatSwapCompletePurchaseHistory", "Ticket History"));
        }

        /// <summary>
        /// The ticket or food order a refund page is for, with what it is and why it cannot be
        /// refunded, if it cannot.
        /// </summary>
        private (string What, decimal Amount, string Refusal, Action Refund) Refundable(Call call)
        {
            var (customer, error) = PageCustomer(call);
            if (error != null)
                return (null, 0, error, null);
            var number = long.TryParse(call.Query("confirmationNumber"), out var n) ? n : -1;
            var (ticketBuyer, ticket) = Data.TicketOrder(number);
            var (foodBuyer, food) = Data.FoodOrder(number);
            var buyer = ticketBuyer ?? foodBuyer;
            if (buyer == null || (customer != null && buyer != customer))
                return (null, 0, $"We could not find order {number}.", null);
            if (ticket?.Refunded ?? food.Refunded)
                return (null, 0, $"Order {number} was already refunded.", null);
            if ((ticket?.StartTime ?? food.StartTime) <= DateTime.Now)
                return (null, 0, "Refunds close when the show starts.", null);
            if (ticket != null)
                return ($"{Data.Movie(ticket.MovieId).Title}, {ticket.Quantity} tickets", ticket.Amount(Data), null, () => { ticket.Refunded = true; ticket.RefundDate = DateTime.Today; buyer.Points -= ticket.PointsEarned; });
            return ($"{Data.Movie(food.MovieId).Title}, food and drink", food.Amount, null, () => { food.Refunded = true; food.RefundDate = DateTime.Today; });
        }

        private Reply RefundPage(Call call)
        {
            // Without an order the page lists the signed-in customer's orders that can be refunded.
            if (!(long.TryParse(call.Query("confirmationNumber"), out var asked) && asked > 0))
            {
                var (customer, error) = PageCustomer(call);
                if (customer == null)
                    return Page("Refund", $"<p>{Encode(error ?? "To refund an order, open its confirmation and tap Refund.")}</p>");
                var orders = customer.Tickets.Where(t => !t.Refunded && t.StartTime > DateTime.Now).Select(t => (t.Confirmation, Title: Data.Movie(t.MovieId).Title))
                    .Concat(customer.FoodOrders.Where(f => !f.Refunded && f.StartTime > DateTime.Now).Select(f => (f.Confirmation, Title: Data.Movie(f.MovieId).Title + ", food and drink")))
                    .ToList();
                return Page("Refund", $"<p>{(orders.Count == 0 ? "You have no orders that can be refunded." : "Choose the order to refund.")}</p>"
                    + string.Concat(orders.Select(o => Link(With(call, "/refund/mobile", "confirmationNumber", o.Confirmation.ToString(CultureInfo.InvariantCulture)), $"{o.Title} ({o.Confirmation})")))
                    + Link("/account/purchases", "Back to my purchases"));
            }
            var (what, amount, refusal, _) = Refundable(call);
            if (refusal != null)
                return Page("Refund", $"<p>{Encode(refusal)}</p>" + Link("/account/purchases", "Back to my purchases"));
            return Page("Refund", $"<p>Order {Encode(call.Query("confirmationNumber"))}: {Encode(what)}, {Money(amount)}.</p>"
                + Link(With(call, "/refund/Complete", "", null), $"Refund {Money(amount)} to Visa ending 1111")
                + Link("/account/purchases", "Keep my order"));
        }

        private Reply CompleteRefund(Call call)
        {
            var (_, amount, refusal, refund) = Refundable(call);
            if (refusal != null)
                return Page("Refund", $"<p>{Encode(refusal)}</p>" + Link("/account/purchases", "Back to my purchases"));
            refund();
            return Page("Refund Issued", $"<p>{Money(amount)} is on its way back to your card.</p>"
                + Link($"/refund/Confirmation/{Uri.EscapeDataString(call.Query("confirmationNumber"))}", "Done"));
        }

        /// <summary>
        /// The show a food order is for: the ticket order it comes with, or the showtime.
        /// </summary>
        private (string Email, long TicketConfirmation, int TheaterId, int MovieId, DateTime Start)? FoodShow(Call call, SeedCustomer customer)
        {
            var (buyer, ticket) = Data.TicketOrder(long.TryParse(call.Query("PennyTransactionId"), out var penny) ? penny : -1);
            if (ticket != null && !ticket.Refunded && (customer == null || buyer == customer))
                return (buyer.Customer.Email, ticket.Confirmation, ticket.TheaterId, ticket.MovieId, ticket.StartTime);
            var (theater, movie, showtime) = Data.FindShowtime(int.TryParse(call.Query("ShowtimeId"), out var id) ? id : -1);
            if (showtime == null)
                return null;
            return (customer?.Customer.Email ?? GuestEmail, 0, theater.Id, movie.LanrovoId, showtime.StartTime);
        }

        private List<ConcessionItem> Cart(Call call) => call.Query("Items").Split(',', StringSplitOptions.RemoveEmptyEntries)
            .Select(id => Data.Menu.FirstOrDefault(m => m.ProductId.ToString(CultureInfo.InvariantCulture) == id.Trim()))
            .Where(item => item != null)
            .GroupBy(item => item.ProductId)
            .Select(g => new ConcessionItem { ProductId = g.Key, ProductName = g.First().ProductName, ProductVariantName = g.First().ProductVariantName, Quantity = g.Count(), ProductSubTotal = g.Count() * g.First().ProductSubTotal })
            .ToList();

        private string FoodRefusal(Call call, SeedCustomer customer, out (string Email, long TicketConfirmation, int TheaterId, int MovieId, DateTime Start) show)
        {
            var found = FoodShow(call, customer);
            show = found ?? default;
            if (found == null)
                return "Choose a showtime to order food and drink for.";
            if (!Data.Theater(show.TheaterId).IsConcessionsEnabled)
                return "This theatre does not take food orders in the app.";
            if (show.Start <= DateTime.Now)
                return "Food orders close when the show starts.";
            return null;
        }

        private Reply FoodMenu(Call call)
        {
            var (customer, error) = PageCustomer(call);
            if (error != null)
                return Page("Food & Drink", $"<p>{Encode(error)}</p>");
            var refusal = FoodRefusal(call, customer, out var show);
            if (refusal != null)
            {
                var shows = customer?.Tickets.Where(t => !t.Refunded && !t.IsSpecialEvent && t.StartTime > DateTime.Now && Data.Theater(t.TheaterId).IsConcessionsEnabled).ToList() ?? new List<SeedTicket>();
                var choices = call.Query("PennyTransactionId") == "" && call.Query("ShowtimeId") == ""
                    ? string.Concat(shows.Select(t => Link(With(call, "/food-and-drink/mobile", "PennyTransactionId", t.Confirmation.ToString(CultureInfo.InvariantCulture)), $"{Data.Movie(t.MovieId).Title} {t.StartTime.ToString("ddd M/d HH:mm", CultureInfo.InvariantCulture)}")))
                    : "";
                return Page("Food & Drink", $"<p>{Encode(refusal)}</p>" + choices + Link("/movies", "Browse movies"));
            }

            var cart = Cart(call);
            var body = $"<p>{Encode(Data.Movie(show.MovieId).Title)}, {show.Start.ToString("ddd M/d HH:mm", CultureInfo.InvariantCulture)} at {Encode(Data.Theater(show.TheaterId).Name)}</p>";
            body += string.Concat(Data.Menu.Select(item => Link(With(call, "/food-and-drink/mobile", "Items", string.Join(",", call.Query("Items").Split(',', StringSplitOptions.RemoveEmptyEntries).Append(item.ProductId.ToString(CultureInfo.InvariantCulture)))),
                $"Add {item.ProductVariantName} {Money(item.ProductSubTotal)}")));
            if (cart.Count == 0)
                return Page("Food & Drink", body + "<p>Your order is empty.</p>");
            body += $"<p>Your order: {Encode(string.Join(", ", cart.Select(i => $"{i.Quantity} {i.ProductVariantName}")))}</p>";
            body += Link(With(call, "/food-and-drink/mobile", "Items", null), "Start over");
            body += Link(With(call, "/food-and-drink/Pay", "Cart", Guid.NewGuid().ToString("N")), $"Pay {Money(cart.Sum(i => i.ProductSubTotal))}");
            return Page("Food & Drink", body);
        }

        private Reply PayForFood(Call call)
        {
            var (customer, error) = PageCustomer(call);
            if (error != null)
                return Page("Payment", $"<p>{Encode(error)}</p>");
            var refusal = FoodRefusal(call, customer, out var show);
            if (!_paidCarts.TryGetValue(call.Query("Cart"), out var confirmation))
            {
                var cart = Cart(call);
                if (refusal != null || cart.Count == 0)
                    return Page("Payment", $"<p>{Encode(refusal ?? "Your order is empty.")}</p>");
                var order = new SeedFoodOrder { Confirmation = Data.NextConfirmation++, TicketConfirmation = show.TicketConfirmation, TheaterId = show.TheaterId, MovieId = show.MovieId, StartTime = show.Start, Items = cart };
                (customer ?? Data.Buyer(show.Email)).FoodOrders.Add(order);
                _paidCarts[call.Query("Cart")] = confirmation = order.Confirmation;
            }
            var (buyer, paid) = Data.FoodOrder(confirmation);
            return Page("Payment Accepted", $"<p>Your food will be ready at {paid.PickupTime.ToString("HH:mm", CultureInfo.InvariantCulture)}.</p>"
                + Link($"/mobileappconfirmation.aspx?email={buyer.Customer.Email}&cnum={confirmation}", "View your order"));
        }

        private Showtime FestivalOpening(SeedFestival festival) =>
            Data.Showtimes(festival.TheaterId, festival.MovieId, DateTime.Today.AddDays(festival.OpensInDays)).FirstOrDefault(s => s.StartTime.Hour == 19);

        private Reply PassesPage(Call call)
        {
            var (customer, error) = PageCustomer(call);
            var festival = Data.Festival;
            if (customer == null)
                return Page("Festival Passes", $"<p>{Encode(error ?? "Please sign in to buy festival passes.")}</p>");
            if (festival == null || festival.Id.ToString(CultureInfo.InvariantCulture) != call.Query("ContentId") && call.Query("ContentId") != "0")
                return Page("Festival Passes", "<p>This event is not on sale.</p>");

            var opening = FestivalOpening(festival);
            var body = $"<p>{Encode(festival.Name)}</p><p>{Encode(festival.Body)}</p>"
                + $"<p>Opening night: {Encode(Data.Movie(festival.MovieId).Title)}, {opening.StartTime.ToString("ddd M/d HH:mm", CultureInfo.InvariantCulture)} at {Encode(Data.Theater(festival.TheaterId).Name)}</p>"
                + $"<p>You have {customer.FestivalPasses} of {festival.MaxPasses} passes.</p>";
            var left = festival.MaxPasses - customer.FestivalPasses;
            if (left <= 0)
                return Page("Festival Passes", body + "<p>You hold the most passes one member may buy.</p>");
            for (var n = 1; n <= left; n++)
                body += Link(With(call, "/specialevent/Pay", "Passes", n.ToString(CultureInfo.InvariantCulture)) + "&Cart=" + Guid.NewGuid().ToString("N"), $"Buy {n} {(n == 1 ? "pass" : "passes")} {Money(n * festival.PassPrice)}");
            return Page("Festival Passes", body);
        }

        private Reply PayForPasses(Call call)
        {
            var (customer, error) = PageCustomer(call);
            var festival = Data.Festival;
            if (customer == null)
                return Page("Payment", $"<p>{Encode(error ?? "Please sign in to buy festival passes.")}</p>");
            if (!_paidCarts.TryGetValue(call.Query("Cart"), out var confirmation))
            {
                var passes = int.TryParse(call.Query("Passes"), out var p) ? p : 0;
                if (passes < 1 || customer.FestivalPasses + passes > festival.MaxPasses)
                    return Page("Payment", $"<p>You may hold at most {festival.MaxPasses} passes.</p>");
                var ticket = new SeedTicket
                {
                    Confirmation = Data.NextConfirmation++,
                    TheaterId = festival.TheaterId,
                    MovieId = festival.MovieId,
                    Seats = "",
                    Quantity = passes,
                    IsSpecialEvent = true,
                    TicketTypes = new List<ConfirmationTicket> { new ConfirmationTicket { TicketType = "Festival Pass", Quantity = passes, TicketPrice = festival.PassPrice, Seat = "General admission" } }
                };
                ticket.StartAt(FestivalOpening(festival).StartTime);
                customer.Tickets.Add(ticket);
                customer.FestivalPasses += passes;
                _paidCarts[call.Query("Cart")] = confirmation = ticket.Confirmation;
            }
            return Page("Payment Accepted", $"<p>Order {confirmation} is paid.</p>"
                + Link($"/mobileappconfirmation.aspx?email={customer.Customer.Email}&cnum={confirmation}", "View your confirmation"));
        }

        #endregion
    }
}
