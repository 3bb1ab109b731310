using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Lanrovo.MobileApiServer;
using Xunit;

namespace Lanrovo.Tests
{
    /// <summary>
    /// The start of the app, its checks, and working offline.
    /// </summary>
    public class LaunchTests
    {
        [Fact]
        public async Task FirstLaunchShowsWhatsNewOnceThenHome()
        {
            var data = Directory.CreateTempSubdirectory("lanrovo-phone-").FullName;
            await using var backend = await BackendServer.StartAsync();
            await using (var phone = await PhoneSession.Start(backend, data))
            {
                Assert.Contains("(card 1 of 4)", phone.Screen);
                var home = await phone.Send("tap Skip");
                Assert.Contains("Tabs: *Home* | Movies | Theatres | Rewards | More", home);
            }
            await using (var again = await PhoneSession.Start(backend, data))
            {
                Assert.DoesNotContain("(card 1 of 4)", again.Screen);
                Assert.Contains("Tabs: *Home*", again.Screen);
            }
            Directory.Delete(data, true);
        }

        [Fact]
        public async Task RenewedTermsAskTheSignedInCustomerToAgreeOnce()
        {
            var data = Directory.CreateTempSubdirectory("lanrovo-phone-").FullName;
            await using var backend = await BackendServer.StartAsync();
            await using (var phone = await PhoneSession.Start(backend, data))
            {
                await phone.Send("tap Skip");
                await phone.Send("tap Sign In");
                await phone.Send("type Email bob@example.com");
                await phone.Send("type Password Secret123!");
                Assert.Contains("Hi, Bob", await phone.Send("tap Sign In"));
            }
            await using (var again = await PhoneSession.Start(backend, data))
            {
                Assert.Contains("We’ve updated our Terms & Conditions and Privacy Policy", again.Screen);
                await again.Send("tap View Terms and Conditions");
                Assert.Contains("[Button I Agree]", await again.Send("back"));
                Assert.Contains("Hi, Bob", await again.Send("tap I Agree"));
            }
            await using (var third = await PhoneSession.Start(backend, data))
            {
                Assert.DoesNotContain("updated our Terms", third.Screen);
            }
            Directory.Delete(data, true);
        }

        [Fact]
        public async Task VersionBelowTheMinimumShowsNewVersionPage()
        {
            await using var backend = await BackendServer.StartAsync();
            backend.Data.Settings["MinimumDroidAppVersion"] = "99.0.0";

            await using var phone = await PhoneSession.Start(backend);

            Assert.Contains("Update Required", phone.Screen);
            Assert.DoesNotContain("Tabs:", phone.Screen);
        }

        [Fact]
        public async Task UnreachableBackendShowsOfflineTabsAndTryAgainRestarts()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            await using var phone = await PhoneSession.Start(serviceUrl: $"http://127.0.0.1:{port}");
            await phone.Send("tap Skip");
            var movies = await phone.Send("tap Movies");
            Assert.Contains("Try Again", movies);

            await using var backend = await BackendServer.StartAsync(port);
            await phone.Send("tap Try Again");
            var restarted = await phone.Send("tap Movies");
            Assert.DoesNotContain("Try Again", restarted);
        }
    }
}
