using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Lanrovo.MobileApiServer;
using Xunit;

namespace Lanrovo.Tests
{
    /// <summary>
    /// Handlers and background work: what the app does when the phone, not the user, acts.
    /// </summary>
    public class HandlerTests
    {
        /// <summary>
        /// Ann buys tomorrow's 7:00 PM Galaxy Runners and allows location on the confirmation;
        /// returns the identifier of the geofence the phone printed, or "" when none started.
        /// </summary>
        private static async Task<string> BuyAndAllowLocation(PhoneSession phone)
        {
            await phone.Send("tap Skip");
            await TicketTests.SignIn(phone, "ann@example.com", "Passw0rd!");
            await TicketTests.TapTomorrowsShowtime(phone);
            await phone.Send("tap F5");
            await phone.Send("tap Pay");
            Assert.Contains("[Button Allow]", await phone.Send("tap View your confirmation"));
            return Regex.Match(await phone.Send("tap Allow"), @"\[Geofence\] Monitoring (\S+) \(").Groups[1].Value;
        }

        [Fact]
        public async Task TicketsTheatreGeofenceEnteredInTheShowtimeWindowSendsTheaterArrivedAndStops()
        {
            await using var backend = await BackendServer.StartAsync();
            // Two days either side of the show: tomorrow's 7:00 PM is in the window now.
            backend.Data.Settings["GeofenceShowtimeWindowMinutes"] = "2880";
            await using var phone = await PhoneSession.Start(backend);
            var region = await BuyAndAllowLocation(phone);
            Assert.StartsWith("ArrivedExited_101_5002_", region);

            var jobs = await phone.Send("jobs");
            Assert.Contains("[Job] Movie-Showtime-Job", jobs);
            Assert.DoesNotContain("Stopped monitoring", jobs);

            Assert.Contains($"[Geofence] Stopped monitoring {region}", await phone.Send("enter " + region));
            var arrived = backend.Data.IterableCalls.Single(c => (string)c.Body["eventName"] == "theaterArrived");
            Assert.EndsWith("events/track", arrived.Route);
            Assert.Equal("ann@example.com", (string)arrived.Body["email"]);
            Assert.Equal("101", (string)arrived.Body["dataFields"]["theaterId"]);
            Assert.Equal("Galaxy Runners", (string)arrived.Body["dataFields"]["movieName"]);
            Assert.Contains($"No geofence is monitored: {region}", await phone.Send("enter " + region));
        }

        [Fact]
        public async Task GeofenceEnteredBeforeTheWindowWaitsAndAfterItStopsWithoutAnEvent()
        {
            var data = Directory.CreateTempSubdirectory("lanrovo-phone-").FullName;
            await using var backend = await BackendServer.StartAsync();
            backend.Data.Settings["GeofenceShowtimeWindowMinutes"] = "2880";
            string region;
            await using (var phone = await PhoneSession.Start(backend, data))
                region = await BuyAndAllowLocation(phone);

            // An hour's window now: tomorrow's show is too far off. The restarted phone monitors
            // nothing until the job starts the region again from the saved event.
            backend.Data.Settings["GeofenceShowtimeWindowMinutes"] = "60";
            await using (var phone = await PhoneSession.Start(backend, data))
            {
                Assert.Contains($"[Geofence] Monitoring {region}", await phone.Send("jobs"));
                Assert.DoesNotContain("Stopped monitoring", await phone.Send("enter " + region));
                Assert.DoesNotContain("No geofence is monitored", await phone.Send("exit " + region));
            }

            // A window that closed two days before the show: an entry now comes after it.
            backend.Data.Settings["GeofenceShowtimeWindowMinutes"] = "-2880";
            await using (var phone = await PhoneSession.Start(backend, data))
            {
                await phone.Send("jobs");
                Assert.Contains($"[Geofence] Stopped monitoring {region}", await phone.Send("enter " + region));
            }
            Assert.DoesNotContain(backend.Data.IterableCalls, c => (string)c.Body["eventName"] == "theaterArrived");
            Directory.Delete(data, true);
        }

        [Fact]
        public async Task WithGeofenceMonitoringOffTheStartCancelsTheShowtimeJob()
        {
            await using var backend = await BackendServer.StartAsync();
            backend.Data.Settings["EnableGeofenceMonitoring"] = "false";
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");

            Assert.DoesNotContain("[Job] Movie-Showtime-Job", await phone.Send("jobs"));
        }

        [Fact]
        public async Task LinksOpenTheirScreensAndAccountLinksSignInFirst()
        {
            await using var backend = await BackendServer.StartAsync();
            backend.Data.HotMovieId = 0;
            await using var phone = await PhoneSession.Start(backend, link: backend.Url + "/movies/galaxy-runners");

            Assert.Contains("== Galaxy Runners ==", await phone.Send("tap Skip"));
            Assert.Contains("== SignInPage ==", await phone.Send($"open {backend.Url}/account/watchlist"));
            Assert.Contains("== Watch List ==", await phone.SignIn("ann@example.com", "Passw0rd!"));
            Assert.Contains("Tabs: Home | Movies | Theatres | *Rewards*", await phone.Send($"open {backend.Url}/movie-rewards"));
            Assert.Contains("[Browser] https://example.org/tickets", await phone.Send("open https://example.org/tickets"));
        }

        [Fact]
        public async Task TheDeviceRegistersToTheCustomerAndAPushReachesTheInbox()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await TicketTests.SignIn(phone, "ann@example.com", "Passw0rd!");
            Assert.Equal(7001, Assert.Single(phone.Backend.Data.Registrations).CustomerId);

            var pushed = await phone.Send("push {\"title\":\"Galaxy Runners is here\",\"message\":\"Get your tickets now.\",\"CTA_Default_Text\":\"Get Tickets\"}");
            Assert.Contains("[Notification] Galaxy Runners is here: Get your tickets now.", pushed);
            var inbox = await phone.Send("notification");
            Assert.Contains("== Notifications ==", inbox);
            Assert.Contains("[Button Get Tickets]", await phone.Send("tap Galaxy Runners is here"));
        }

        [Fact]
        public async Task HousekeepingDeletesNotificationsOlderThanThirtyDays()
        {
            await using var backend = await BackendServer.StartAsync();
            backend.Data.Settings["HousekeepingDelaySeconds"] = "1";
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await phone.Send("tap More");
            await phone.Send("tap Testing");
            await phone.Send("tap Create Aged Notifications");
            await Task.Delay(3000);
            await phone.Send("back");

            var inbox = await phone.Send("tap Notifications");
            Assert.Contains("(96 h old)", inbox);
            Assert.DoesNotContain("(9600 h old)", inbox);
        }

        [Fact]
        public async Task SleepRestoresTheBrightnessThatTheTicketQrRaised()
        {
            await using var phone = await PhoneSession.Start();
            phone.Backend.Data.HotMovieId = 0;
            await phone.Send("tap Skip");
            await TicketTests.SignIn(phone, "ann@example.com", "Passw0rd!");

            Assert.Contains("[Brightness] 100", await phone.Send("tap at Lanrovo Power & Light 12"));
            Assert.Contains("[Brightness] 50", await phone.Send("sleep"));
            Assert.Contains("[Brightness] 100", await phone.Send("resume"));
            await phone.Send("back");
            await phone.Send("sleep");
            Assert.DoesNotContain("[Brightness]", await phone.Send("resume"));
        }
    }
}
