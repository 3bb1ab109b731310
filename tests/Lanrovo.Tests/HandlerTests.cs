using System.Threading.Tasks;
using Lanrovo.MobileApiServer;
using Xunit;

namespace Lanrovo.Tests
{
    /// <summary>
    /// Issue 14: what runs without a tap of its own: links into the app, push, housekeeping and the
    /// app going to the background and back.
    /// </summary>
    public class HandlerTests
    {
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
            await phone.Send("tap Sign In");
            await phone.SignIn("ann@example.com", "Passw0rd!");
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
            await phone.Send("tap Sign In");
            await phone.SignIn("ann@example.com", "Passw0rd!");

            Assert.Contains("[Brightness] 100", await phone.Send("tap at Lanrovo Power & Light 12"));
            Assert.Contains("[Brightness] 50", await phone.Send("sleep"));
            Assert.Contains("[Brightness] 100", await phone.Send("resume"));
        }
    }
}
