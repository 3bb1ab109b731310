using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Lanrovo.MobileApiServer;
using Xunit;

namespace Lanrovo.Tests
{
    /// <summary>
    /// Buying tickets, the confirmation and its QR, orders, refunds, seat
    /// changes, the calendar, food and drink, and festival passes.
    /// </summary>
    public class TicketTests
    {
        private const long AnnsTicket = 880012345;
        private static readonly string Tomorrow = DateTime.Today.AddDays(1).ToString("M/d", CultureInfo.InvariantCulture);

        internal static async Task<string> SignIn(PhoneSession phone, string email, string password)
        {
            await phone.Send("tap Sign In");
            return await phone.SignIn(email, password);
        }

        /// <summary>
        /// Opens tomorrow's 7:00 PM showing of Galaxy Runners at Power &amp; Light from its theatre page.
        /// </summary>
        internal static async Task<string> TapTomorrowsShowtime(PhoneSession phone)
        {
            if (!(await phone.Send("tap Theatres")).Contains("Lanrovo Power & Light 12"))
            {
                await phone.Send("type ZIP 64105");
                await phone.Send("tap Search");
            }
            await phone.Send("tap Lanrovo Power & Light 12");
            await phone.Send("tap " + Tomorrow);
            return await phone.Send("tap 7:00 PM");
        }

        private static async Task<string> OpenAnnsTicket(PhoneSession phone)
        {
            await phone.Send("tap More");
            await phone.Send("tap Your Tickets");
            return await phone.Send("tap The Last Lighthouse");
        }

        [Fact]
        public async Task GuestPicksSeatsOnTheSeatMapAndGetsTheConfirmation()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            Assert.Contains("/TicketSeatMap/Mobile?TheaterId=101&LanrovoMovieId=5002", await TapTomorrowsShowtime(phone));
            await phone.Send("tap F5");
            Assert.Contains("[Link Pay $25.00 for 2 tickets]", await phone.Send("tap F6"));
            Assert.Contains("Order 880020001 is paid.", await phone.Send("tap Pay"));

            var confirmation = await phone.Send("tap View your confirmation");
            Assert.Contains("== Review and Confirm ==", confirmation);
            Assert.Contains("Confirmation 880020001", confirmation);
            Assert.Contains("Galaxy Runners", confirmation);
            Assert.Contains("Seats: F5, F6", confirmation);
            Assert.Contains("Sign in or create an account to save your purchase", confirmation);
            Assert.Equal("F5, F6", phone.Backend.Data.TicketOrder(880020001).Ticket.Seats);
            // The purchase is tracked with the order's own values.
            Assert.Matches(@"\[Tealium\] view purchase \{.*order_total=25\.00.*order_id=880020001, product_name=\[Galaxy Runners\], product_id=\[5002\], product_price=\[12\.50\].*theatre_id=101", confirmation);

            await phone.Send("tap Close");
            await phone.Send("tap More");
            Assert.Contains("Galaxy Runners", await phone.Send("tap Your Tickets"));

            // Signing in from the list shows the account's tickets, as opening it anew does.
            var signedIn = await SignIn(phone, "ann@example.com", "Passw0rd!");
            Assert.Contains("The Last Lighthouse", signedIn);
            Assert.DoesNotContain("Galaxy Runners", signedIn);

            // Without the backend, All Orders still lists what this phone bought.
            await phone.Send("back");
            await phone.Send("tap Your Account");
            await phone.Backend.DisposeAsync();
            Assert.Contains("Galaxy Runners", await phone.Send("tap All Orders"));
        }

        [Fact]
        public async Task ShowtimesPastTheCutOffDoNotOpenTheSeatMap()
        {
            await using var backend = await BackendServer.StartAsync();
            // Sales close this many minutes before a show: a week back, nothing this week sells.
            backend.Data.Settings["ShowtimeCutoffMinutes"] = "-10080";
            await using (var phone = await PhoneSession.Start(backend))
            {
                await phone.Send("tap Skip");
                var refused = await TapTomorrowsShowtime(phone);
                Assert.Contains("== Theatre ==", refused);
                Assert.DoesNotContain("TicketSeatMap", refused);
            }
        }

        [Fact]
        public async Task NativeTicketPickerNeedsATicketThenOpensTheSelector()
        {
            await using var backend = await BackendServer.StartAsync();
            backend.Data.Settings["UseWebTicketSelector"] = "false";
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            var picker = await TapTomorrowsShowtime(phone);
            Assert.Contains("Adult", picker);
            Assert.Contains("Senior", picker);

            Assert.Contains("You must select at least one ticket.", await phone.Send("tap Purchase"));
            await phone.Send("answer OK");
            await phone.Send("tap 0 Adult");
            await phone.Send("tap 0 Child");
            var selector = await phone.Send("tap Purchase");
            Assert.Contains("/TicketSelector.aspx?", selector);
            Assert.Contains("1 Adult, 1 Child: choose 2 seats.", selector);
            await phone.Send("tap G1");
            await phone.Send("tap G2");
            await phone.Send("tap Pay $22.00");
            Assert.Contains("Seats: G1, G2", await phone.Send("tap View your confirmation"));
        }

        [Fact]
        public async Task ConfirmationThatFailsToLoadCanBeRetriedAndItsQrRaisesTheBrightness()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await SignIn(phone, "ann@example.com", "Passw0rd!");
            await TapTomorrowsShowtime(phone);
            await phone.Send("tap F3");
            await phone.Send("tap Pay");

            var data = phone.Backend.Data;
            var (ann, order) = data.TicketOrder(880020001);
            ann.Tickets.Remove(order);
            var failed = await phone.Send("tap View your confirmation");
            Assert.Contains("the confirmation details failed to load", failed);
            ann.Tickets.Add(order);

            var confirmation = await phone.Send("tap Try Again");
            Assert.Contains("Your tickets have been saved to your account.", confirmation);
            Assert.Contains("You earned 100 points with this purchase.", confirmation);
            Assert.DoesNotContain("Refund Tickets", confirmation);
            Assert.Equal(1350, ann.Points);

            var qr = await phone.Send("tap ticket-qr");
            Assert.Contains("[Brightness] 100", qr);
            Assert.Contains("== TicketBarcodeScanPage ==", qr);
            Assert.Contains("880020001", qr);
            Assert.Contains("[Brightness] 50", await phone.Send("back"));
        }

        [Fact]
        public async Task OrdersListUpcomingTicketsAllOrdersAndRecurringPayments()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await phone.Send("tap More");
            Assert.Contains("No upcoming tickets were found for this account. If you have", await phone.Send("tap Your Tickets"));
            await phone.Send("tap Sign In");
            Assert.Contains("No upcoming tickets were found for this account.", await phone.SignIn("bob@example.com", "Secret123!"));
            await phone.Send("back");
            await phone.Send("tap Your Account");
            Assert.Contains("No recent transactions were found for this account.", await phone.Send("tap All Orders"));
            await phone.Send("back");
            var recurring = await phone.Send("tap Recurring Payments");
            Assert.Contains("== Recurring Payments ==", recurring);
            Assert.Equal(2, recurring.Split("Movie Club Monthly Membership").Length - 1);
            await phone.Send("back");
            await phone.Send("back");
            await phone.Send("tap Sign Out");

            await phone.Send("tap Your Tickets");
            var signedIn = await SignIn(phone, "ann@example.com", "Passw0rd!");
            Assert.Contains("The Last Lighthouse", signedIn);
            Assert.DoesNotContain("No upcoming tickets were found", signedIn);
            await phone.Send("back");
            await phone.Send("tap Your Account");
            var all = await phone.Send("tap All Orders");
            Assert.Contains("== All Orders ==", all);
            Assert.Contains("The Last Lighthouse", all);
            await phone.Send("back");
            await phone.Send("back");
            var upcoming = await phone.Send("tap Your Tickets");
            Assert.Contains("== Upcoming Tickets ==", upcoming);
            Assert.Contains("The Last Lighthouse", upcoming);
            Assert.Contains("Confirmation 880012345", await phone.Send("tap The Last Lighthouse"));
        }

        [Fact]
        public async Task RefundingTicketsReturnsTheMoneyAndThePoints()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await SignIn(phone, "ann@example.com", "Passw0rd!");
            var ann = phone.Backend.Data.CustomerByEmail("ann@example.com");
            ann.Tickets[0].PointsEarned = 200;
            await OpenAnnsTicket(phone);

            var keep = await phone.Send("tap Refund Tickets");
            Assert.Contains("Order 880012345: The Last Lighthouse, 2 tickets, $25.00.", keep);
            Assert.Contains("== Review and Confirm ==", await phone.Send("tap Keep my order"));
            Assert.False(ann.Tickets[0].Refunded);

            await phone.Send("tap Refund Tickets");
            Assert.Contains("$25.00 is on its way back to your card.", await phone.Send("tap Refund $25.00"));
            var refunded = await phone.Send("tap Done");
            Assert.Contains("Your purchase has been refunded.", refunded);
            Assert.DoesNotContain("Refund Tickets", refunded);
            Assert.DoesNotContain("ticket-qr", refunded);
            Assert.True(ann.Tickets[0].Refunded);
            Assert.Equal(1050, ann.Points);

            var detail = await phone.Send("tap View Details");
            Assert.Contains("== Refund Confirmation ==", detail);
            Assert.Contains("Refund Number\n880012345", detail);
            Assert.Contains("Total $25.00", detail);
        }

        [Fact]
        public async Task ChangingSeatsSavesTheNewSeats()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await SignIn(phone, "ann@example.com", "Passw0rd!");
            await OpenAnnsTicket(phone);

            var map = await phone.Send("tap Change Seats");
            Assert.Contains("Your seats: F7, F8. Choose 2 new seats.", map);
            await phone.Send("tap G1");
            await phone.Send("tap G2");
            Assert.Contains("Your new seats are G1, G2.", await phone.Send("tap Confirm new seats"));
            Assert.Contains("*More*", await phone.Send("tap Ticket History"));
            Assert.Equal("G1, G2", phone.Backend.Data.TicketOrder(AnnsTicket).Ticket.Seats);
        }

        [Fact]
        public async Task AddingTheShowtimeToTheCalendarNeedsAnAppAndACalendar()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await TapTomorrowsShowtime(phone);
            await phone.Send("tap F2");
            await phone.Send("tap Pay");
            await phone.Send("tap View your confirmation");

            Assert.Contains("Which calendar app would you like to use ?", await phone.Send("tap Add to Calendar"));
            Assert.Contains("You must select one calendar app to continue.", await phone.Send("tap Select App"));
            await phone.Send("answer OK");
            await phone.Send("tap Google Calendar");
            Assert.Contains("Which calendar would you like to use ?", await phone.Send("tap Select App"));
            Assert.Contains("You must select one calendar to continue.", await phone.Send("tap Select Calendar"));
            await phone.Send("answer OK");
            await phone.Send("tap Personal");
            Assert.Contains("Added to your calendar", await phone.Send("tap Select Calendar"));
        }

        [Fact]
        public async Task OrderingFoodFromTheUpsellPanelGivesAPickupCodeAndCanBeRefunded()
        {
            await using var backend = await BackendServer.StartAsync();
            // Past 6 AM tomorrow at any hour, so the dashboard does not list it as today's and Home shows the upsell.
            backend.Data.CustomerByEmail("ann@example.com").Tickets[0].StartsInMinutes = 2000;
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await SignIn(phone, "ann@example.com", "Passw0rd!");
            Assert.Contains("Order food and drink for The Last Lighthouse now", await phone.Send("tap Not Now"));

            await phone.Send("tap Order Food & Drink");
            await phone.Send("tap Add Large Popcorn");
            await phone.Send("tap Add Large Popcorn");
            Assert.Contains("Your order: 2 Large Popcorn, 1 Nachos with Cheese", await phone.Send("tap Add Nachos"));
            await phone.Send("tap Pay $26.75");

            var confirmation = await phone.Send("tap View your order");
            Assert.Contains("Order 880020001", confirmation);
            Assert.Contains("Large Popcorn (2)", confirmation);
            Assert.Contains("Pick up at the counter", confirmation);
            Assert.Contains("product_quantity=2,", confirmation);
            var (_, food) = backend.Data.FoodOrder(880020001);
            Assert.Equal(AnnsTicket, food.TicketConfirmation);

            var pickup = await phone.Send("tap pickup-qr");
            Assert.Contains("== TicketBarcodeScanPage ==", pickup);
            Assert.Contains("Order Number\n  880020001", pickup.Replace("\r", ""));
            Assert.Contains("2 Large Popcorn, 1 Nachos with Cheese", pickup);
            await phone.Send("back");
            var detail = await phone.Send("tap Order Details");
            Assert.Contains("== Transaction Details ==", detail);
            Assert.Contains("Confirmation Number\n880020001", detail);
            Assert.Contains("Large Popcorn (2)", detail);
            await phone.Send("back");
            Assert.DoesNotContain("Skip the Line", await phone.Send("tap Close"));

            // More's food row shows once a theatre is chosen, and offers her show.
            await phone.Send("tap Theatres");
            await phone.Send("tap Lanrovo Power & Light 12");
            await phone.Send("tap More");
            await phone.Send("tap Order Concessions");
            Assert.Contains("[Link Add Large Popcorn", await phone.Send("tap The Last Lighthouse"));
            await phone.Send("tap Close");
            Assert.Contains("2 Large Popcorn, 1 Nachos with Cheese", await phone.Send("tap Your Tickets"));
            await phone.Send("tap 2 Large Popcorn");
            Assert.Contains("Order 880020001: The Last Lighthouse, food and drink, $26.75.", await phone.Send("tap Refund Order"));
            await phone.Send("tap Refund $26.75");
            await phone.Send("tap Done");
            Assert.True(food.Refunded);
        }

        /// <summary>
        /// More's Refund lists the customer's orders that can be refunded; a guest is sent to the
        /// order's confirmation.
        /// </summary>
        [Fact]
        public async Task MoreRefundListsTheOrdersThatCanBeRefunded()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await phone.Send("tap More");
            Assert.Contains("To refund an order, open its confirmation and tap Refund.", await phone.Send("tap Refund"));
            await phone.Send("back");
            await SignIn(phone, "ann@example.com", "Passw0rd!");
            await phone.Send("tap More");
            Assert.Contains("[Link The Last Lighthouse (880012345)]", await phone.Send("tap Refund"));
            Assert.Contains("Order 880012345: The Last Lighthouse, 2 tickets, $25.00.", await phone.Send("tap The Last Lighthouse"));
        }

        [Fact]
        public async Task FestivalPassesNeedSignInAndLeadBackToTheSeries()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await phone.Send("tap Theatres");
            await phone.Send("type ZIP 64105");
            await phone.Send("tap Search");
            await phone.Send("tap Lanrovo Power & Light 12");
            var signIn = await phone.Send($"tap {phone.Backend.Url}/images/promo-festival.jpg");
            Assert.Contains("== SignInPage ==", signIn);
            await phone.Send("type Email ann@example.com");
            await phone.Send("type Password Passw0rd!");

            var passes = await phone.Send("tap Sign In");
            Assert.Contains("/specialevent/mobile?ContentId=", passes);
            Assert.Contains("You have 0 of 4 passes.", passes);
            await phone.Send("tap Buy 2 passes");
            var confirmation = await phone.Send("tap View your confirmation");
            Assert.Contains("Oscar Week Festival", confirmation);
            Assert.Contains("2 Passes", confirmation);
            var qr = await phone.Send("tap ticket-qr");
            Assert.Contains("General admission", qr);
            Assert.DoesNotContain("Change Seats", qr);
            await phone.Send("back");

            var series = await phone.Send("tap Back to series");
            Assert.Contains("You have 2 of 4 passes.", series);
            Assert.DoesNotContain("Buy 3 passes", series);
            Assert.Equal(2, phone.Backend.Data.CustomerByEmail("ann@example.com").FestivalPasses);
            var page = series;
            while (!page.Contains("Tabs:"))
                page = await phone.Send("back");
            Assert.Contains("2 Passes", await phone.Send("tap Home"));
        }
    }
}
