using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Lanrovo.MobileApiServer;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Lanrovo.Tests
{
    /// <summary>
    /// Notifications, in-app messages, search, FAQ, contact, legal pages, About App, theme and the
    /// testing screens.
    /// </summary>
    public class InfoTests
    {
        private static async Task<PhoneSession> SignedIn(BackendServer backend, string email, string password)
        {
            var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await phone.Send("tap Sign In");
            await phone.Send($"type Email {email}");
            await phone.Send($"type Password {password}");
            await phone.Send("tap Sign In");
            // Home's own loading errors, where this branch's backend lacks a route, are not ours.
            while (phone.Screen.Contains("[Alert]"))
                await phone.Send("answer OK");
            return phone;
        }

        private static string NotificationsFile(string dataFolder) =>
            Directory.GetFiles(dataFolder, "notifications.json", SearchOption.AllDirectories).Single();

        [Fact]
        public async Task NotificationsOpenTheirDetailAndCtaAndAreViewedOnLeaving()
        {
            var data = Directory.CreateTempSubdirectory("lanrovo-phone-").FullName;
            await using var backend = await BackendServer.StartAsync();
            await using (var phone = await PhoneSession.Start(backend, data))
            {
                await phone.Send("tap Skip");
                await phone.Send("tap More");
                await phone.Send("tap Testing");
                await phone.Send("tap Create Aged Notifications");
            }
            // A push that arrived while the app was closed: tickets on sale, with its page.
            var file = NotificationsFile(data);
            var inbox = JArray.Parse(File.ReadAllText(file));
            inbox.Add(JObject.FromObject(new
            {
                Id = "push-1", Title = "Galaxy Runners tickets on sale", Message = "Get yours now.", Category = "Info",
                NavigationUrl = backend.Url + "/movies", Received = DateTime.UtcNow.AddMinutes(-1)
            }));
            File.WriteAllText(file, inbox.ToString());

            await using (var phone = await PhoneSession.Start(backend, data))
            {
                await phone.Send("tap More");
                var list = await phone.Send("tap Notifications");
                Assert.Contains("Galaxy Runners tickets on sale", list);
                Assert.Contains("3 h", list);
                Assert.Contains("4 d", list);

                Assert.Contains("[Button Book Now]", await phone.Send("tap Galaxy Runners tickets"));
                await phone.Send("back");
                await phone.Send("back");
                Assert.All(JArray.Parse(File.ReadAllText(file)), n => Assert.Equal(JTokenType.Date, n["Viewed"].Type));

                await phone.Send("tap Notifications");
                await phone.Send("tap Galaxy Runners tickets");
                Assert.Contains("Tabs: Home | *Movies*", await phone.Send("tap Learn More"));

                await phone.Send("tap More");
                await phone.Send("tap Notifications");
                Assert.DoesNotContain("Mock notification (3 h old)", await phone.Send("tap ic_swipe_delete Mock notification (3 h old)"));
            }
            Directory.Delete(data, true);
        }

        [Fact]
        public async Task OfflineNotificationsWarnAndKeepTheirDetailClosed()
        {
            var data = Directory.CreateTempSubdirectory("lanrovo-phone-").FullName;
            await using (var phone = await PhoneSession.Start(dataFolder: data))
            {
                await phone.Send("tap Skip");
                await phone.Send("tap More");
                await phone.Send("tap Testing");
                await phone.Send("tap Create Aged Notifications");
            }
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            await using (var offline = await PhoneSession.Start(dataFolder: data, serviceUrl: $"http://127.0.0.1:{port}"))
            {
                await offline.Send("tap More");
                var list = await offline.Send("tap Notifications");
                Assert.Contains("You may not be able to view notification details", list);
                var alert = await offline.Send("tap (3 h old)");
                Assert.Contains("[Alert] Offline: Content not available due to connectivity issues.", alert);
                await offline.Send("answer OK");
                Assert.DoesNotContain("[Button Learn More]", offline.Screen);
            }
            Directory.Delete(data, true);
        }

        [Fact]
        public async Task InAppMessagesShowOnTheirPagesAndReportOpenClickAndClose()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await SignedIn(backend, "cara@example.com", "Inbox123!");

            Assert.Contains("Galaxy Runners is now playing in IMAX.", phone.Screen);
            Assert.Contains("Tabs: Home | *Movies*", await phone.Send("tap See Movies"));

            await phone.Send("tap More");
            Assert.Contains("Guest services answer fastest", await phone.Send("tap Contact"));
            Assert.Contains("[Button Contact Us]", await phone.Send("tap close"));
            await phone.Send("back");
            Assert.DoesNotContain("App Message", await phone.Send("tap Contact"));

            string Event(string route, string messageId) => string.Join(",", backend.Data.IterableCalls
                .Where(c => c.Route.EndsWith(route) && (string)c.Body["messageId"] == messageId && (string)c.Body["userId"] == "7013")
                .Select(c => (string)c.Body["clickedUrl"] ?? (string)c.Body["closeAction"] ?? "yes"));
            Assert.Equal("yes", Event("trackInAppOpen", "iam-home-1"));
            Assert.Equal(backend.Url + "/movies", Event("trackInAppClick", "iam-home-1"));
            Assert.Equal("link", Event("trackInAppClose", "iam-home-1"));
            Assert.Equal("other", Event("trackInAppClose", "iam-contact-1"));
            Assert.All(backend.Data.InAppMessages, m => Assert.True(m.Consumed));
        }

        [Fact]
        public async Task OmniSearchPreviewsThreeOfEachKindAndViewAllShowsTheRest()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await phone.Send("tap Movies");
            await phone.Send("tap Search");

            var results = await phone.Send("type Search ava");
            Assert.Contains("8 Search Results for 'ava'", results);
            Assert.DoesNotContain("Summer of Small Things", results);
            var all = await phone.Send("tap View All");
            Assert.Contains("Summer of Small Things", all);
            await phone.Send("back");

            var movie = await phone.Send("tap Galaxy Runners");
            Assert.DoesNotContain("[Entry Search", movie);
        }

        [Fact]
        public async Task OmniSearchChecksTheTermsAndLeadsEachKindOfResultWhereItBelongs()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await phone.Send("tap Movies");
            await phone.Send("tap Search");

            Assert.Contains("Please enter at least 2 characters.", await phone.Send("type Search a"));
            Assert.Contains("No results found, please enter a different search criteria.", await phone.Send("type Search zzz"));

            Assert.Contains("View All", await phone.Send("type Search gift"));
            Assert.Contains("/info/private-events", await phone.Send("tap View All"));
            Assert.Contains("[Browser] http://127.0.0.1", await phone.Send("tap /info/private-events"));
            await phone.Send("back");

            await phone.Send("type Search kansas");
            var home = await phone.Send("tap Kansas City, MO");
            Assert.Contains("Tabs: *Home*", home);
            Assert.Contains("[Button Kansas City, MO]", home);

            await phone.Send("tap Movies");
            await phone.Send("tap Search");
            await phone.Send("type Search popcorn");
            Assert.Contains("Tabs: Home | Movies | Theatres | *Rewards*", await phone.Send("tap Free Small Popcorn"));

            // Signed in, a reward hit opens the reward to redeem.
            await phone.Send("tap More");
            await phone.Send("tap Sign In");
            await phone.SignIn("bob@example.com", "Secret123!");
            await phone.Send("tap Search");
            await phone.Send("type Search popcorn");
            Assert.Contains("[Button REDEEM]", await phone.Send("tap Free Small Popcorn"));
        }

        [Fact]
        public async Task FaqListContactAndLegalPagesOpenFromMore()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await phone.Send("tap More");

            var faqs = await phone.Send("tap Faqs");
            Assert.Contains("General FAQ", faqs);
            Assert.DoesNotContain("Tickets can be refunded", faqs);
            Assert.Contains("Tickets can be refunded", await phone.Send("tap Can I get a refund?"));
            Assert.DoesNotContain("Tickets can be refunded", await phone.Send("tap Can I get a refund?"));
            await phone.Send("back");

            Assert.Contains("/info/privacy?ActivityOptOut=0]", await phone.Send("tap Privacy Policy"));
            await phone.Send("back");
            Assert.Contains("/info/mpaa?ActivityOptOut=0]", await phone.Send("tap Mpaa Rating"));
            await phone.Send("back");

            await phone.Send("tap Contact");
            Assert.Contains("/contact-us?appVersion=5.0.0&platform=Android&osVersion=13", await phone.Send("tap Contact Us"));
            Assert.Contains("[PhoneDialer] 8005550100", await phone.Send("tap 8005550100"));
        }

        [Fact]
        public async Task AboutAppShowsFilesAndThemeSettingSwitchesDarkMode()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await phone.Send("tap More");

            var about = await phone.Send("tap About App");
            Assert.Contains("127.0.0.1", about);
            Assert.Contains("[Switch on]", await phone.Send("tap switch"));
            await phone.Send("tap Isolated Files");
            await phone.Send("tap data");
            Assert.Contains("Directory: data", await phone.Send("tap savedsettings.json"));
            await phone.Send("back");
            await phone.Send("back");
            await phone.Send("back");
            await phone.Send("back");

            await phone.Send("tap Theme Settings");
            Assert.Contains("[ImageButton DarkOnRadioImageButton: ic_radio_on_dark.png]", await phone.Send("tap DarkOn"));
            Assert.Contains("[ImageButton UseSystemDefaultRadioImageButton: ic_radio_on.png]", await phone.Send("tap UseSystemDefault"));
            await phone.Send("tap DarkOff");
            Assert.Contains("Theme Settings\nOff", (await phone.Send("back")).Replace("\r", ""));
        }

        [Fact]
        public async Task TestingScreensEditGeofencesAgreementDatesAndSendFacebookEvents()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await SignedIn(backend, "ann@example.com", "Passw0rd!");
            await phone.Send("tap More");
            await phone.Send("tap Testing");

            await phone.Send("tap Test Geofence Events/Regions");
            await phone.Send("tap Add Geofence Event");
            Assert.Contains("[Switch on]", await phone.Send("tap switch"));
            var geofences = (await phone.Send("tap Save")).Replace("\r", "");
            var identifier = geofences.Split("Cached Events\n")[1].Split('\n')[0];
            Assert.Contains("Monitored Regions\n" + identifier, geofences);
            await phone.Send("back");

            await phone.Send("tap Agreements Testing");
            await phone.Send("type Terms Agreed Date not a date");
            Assert.Contains("Invalid date.", await phone.Send("tap Update Agreement Dates"));
            await phone.Send("type Terms Agreed Date 3/1/2024");
            Assert.Contains("Customer agreement dates updated", await phone.Send("tap Update Agreement Dates"));
            await phone.Send("back");

            var before = backend.Data.FacebookEvents.Count;
            await phone.Send("tap Test Facebook API");
            await phone.Send("tap Activate App");
            await phone.Send("tap Movie Viewed");
            await phone.Send("tap Purchase Completed");
            Assert.Equal(before + 3, backend.Data.FacebookEvents.Count);
        }
    }
}
