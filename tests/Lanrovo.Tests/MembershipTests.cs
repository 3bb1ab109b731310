using System;
using System.Threading.Tasks;
using Lanrovo.Framework.Enums.Customer;
using Lanrovo.Framework.Enums.Subscriptions;
using Lanrovo.MobileApiServer;
using Xunit;

namespace Lanrovo.Tests
{
    /// <summary>
    /// Memberships, from Your Account's Manage Membership page and the billing pages.
    /// </summary>
    public class MembershipTests
    {
        private const string Bob = "bob@example.com", BobPassword = "Secret123!";

        /// <summary>
        /// Signs in and opens More, Your Account, Member Management.
        /// </summary>
        private static async Task<PhoneSession> ManageMembership(BackendServer backend, string email, string password)
        {
            var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await phone.Send("tap Sign In");
            await phone.Send($"type Email {email}");
            await phone.Send($"type Password {password}");
            await Send(phone, "tap Sign In");
            await phone.Send("tap More");
            await phone.Send("tap Your Account");
            await Send(phone, "tap Member Management");
            return phone;
        }

        /// <summary>
        /// Home reloads after a sign-in or a membership change; the alerts of its panels that
        /// fail to load are closed, leaving the membership screens' own.
        /// </summary>
        private static async Task<string> Send(PhoneSession phone, string command)
        {
            var screen = await phone.Send(command);
            while (screen.Contains("[Alert] Unable to Connect") || screen.Contains("[Alert] Loading Error"))
                screen = await phone.Send("answer OK");
            return screen;
        }

        private static SeedCustomer Customer(BackendServer backend, string email) => backend.Data.CustomerByEmail(email);

        [Fact]
        public async Task MovieFanSignsUpOnTheBillingSiteAndSeesTheConfirmation()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await ManageMembership(backend, "ann@example.com", "Passw0rd!");
            Assert.Contains("Movie Fan Benefits", phone.Screen);

            await Send(phone, "tap Upgrade Membership");
            await Send(phone, "tap Join Annual");
            await Send(phone, "tap Visa ending 1111");
            var confirmation = await Send(phone, "tap Continue");

            Assert.Contains("Movie Club Annual Membership", confirmation);
            Assert.Contains("You earned 500 points.", confirmation);
            Assert.DoesNotContain("[Button Sign In]", confirmation);
            var ann = Customer(backend, "ann@example.com");
            Assert.Equal(AccountStatus.Active, ann.Status.AccountStatus);
            Assert.Equal(1750, ann.Points);
        }

        /// <summary>
        /// The Rewards tab's Movie Rewards page opens the sign-up for a guest; the billing
        /// site makes the guest's account, and the confirmation asks to sign in to it.
        /// </summary>
        [Fact]
        public async Task GuestJoinsFromRewardsAndIsAskedToSignIn()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await phone.Send("tap Rewards");
            await phone.Send("tap Join Movie Club");
            await phone.Send("tap Join Monthly");
            await phone.Send("tap Create account");
            var confirmation = await phone.Send("tap Continue");

            Assert.Contains("Movie Club Monthly Membership", confirmation);
            Assert.Contains("[Button Sign In]", confirmation);
            Assert.Contains("== SignInPage ==", await phone.Send("tap Sign In"));
            Assert.Equal(AccountStatus.Active, Customer(backend, "dana@example.com").Status.AccountStatus);
        }

        [Fact]
        public async Task SigningInFromTheSignUpPageOpensTheRewardsTab()
        {
            await using var phone = await PhoneSession.Start();
            await phone.Send("tap Skip");
            await phone.Send("tap Rewards");
            await phone.Send("tap Join Movie Club");
            await phone.Send("tap Already a Movie Rewards member");
            Assert.Contains("Tabs: Home | Movies | Theatres | *Rewards* | More", await phone.SignIn("ann@example.com", "Passw0rd!"));
        }

        [Fact]
        public async Task ManageMembershipShowsPlanCardAndBenefits()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await ManageMembership(backend, Bob, BobPassword);

            Assert.Contains("Movie Club Benefits", phone.Screen);
            Assert.Contains("January 5, 2027", phone.Screen);
            Assert.Contains("************4242", phone.Screen);
            var billing = await Send(phone, "tap Billing History");
            Assert.Contains("Saturday, December 05", billing);
            Assert.Contains("Thursday, November 05", billing);
            await Send(phone, "back");
            await Send(phone, "back");
            var benefits = await Send(phone, "tap Benefits Summary");
            Assert.Contains("No online fees.", benefits);
            Assert.Contains("[Button Upgrade Today]", benefits);
        }

        [Fact]
        public async Task SwitchPlanThenUpgrade()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await ManageMembership(backend, Bob, BobPassword);
            var membership = backend.Data.Membership(7002);

            await Send(phone, "tap Switch Membership");
            await Send(phone, "tap Annual");
            Assert.Contains("You switch to the Annual plan ($119.99 per year) on January 5, 2027", await Send(phone, "tap Switch Membership"));
            Assert.Equal(PlanType.Annual, membership.PendingPlanType);

            await Send(phone, "tap View Movie Rewards");
            Assert.Contains("Your switch to the Annual plan takes effect on January 5, 2027.", await Send(phone, "tap Switch Membership"));
            await Send(phone, "tap Monthly");
            Assert.Contains("== Manage Membership ==", await Send(phone, "tap Switch Membership"));
            Assert.Null(membership.PendingPlanType);

            await Send(phone, "tap Upgrade Membership");
            Assert.Contains("Your Movie Club membership has been changed.", await Send(phone, "tap Yes, Upgrade Now"));
            Assert.Contains("Movie Club Plus Benefits", await Send(phone, "tap Okay"));
            Assert.Equal(Program.MovieClub, Customer(backend, Bob).Status.Program);
        }

        [Fact]
        public async Task SamePlanClosesAndChangesAreRefusedWhileThePaymentHasFailed()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await ManageMembership(backend, Bob, BobPassword);

            // The current plan without a pending switch changes nothing.
            await Send(phone, "tap Switch Membership");
            Assert.Contains("== Manage Membership ==", await Send(phone, "tap Switch Membership"));
            Assert.Null(backend.Data.Membership(7002).LastPlanChange);

            // The payment fails while the delay page is open; the billing service refuses both.
            await Send(phone, "tap Delay Billing");
            lock (backend.Data)
                Customer(backend, Bob).Status.PaymentStatus = PaymentStatus.Invalid;
            Assert.Contains("[Alert] Error: Something went wrong.", await Send(phone, "tap Delay Membership"));
            await Send(phone, "answer OK");
            await Send(phone, "tap No Thanks");
            await Send(phone, "tap Switch Membership");
            await Send(phone, "tap Annual");
            Assert.Contains("[Alert] Unable to change plan.", await Send(phone, "tap Switch Membership"));
            Assert.False(backend.Data.Membership(7002).InDelayBilling);
            Assert.Null(backend.Data.Membership(7002).PendingPlanType);
        }

        [Fact]
        public async Task DelayBillingThenPauseIsRefused()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await ManageMembership(backend, Bob, BobPassword);

            var delay = await Send(phone, "tap Delay Billing");
            Assert.Contains("will last for 3 months", delay);
            Assert.Contains("April 05, 2027", delay);
            Assert.DoesNotContain("[Button Delay Billing]", await Send(phone, "tap Delay Membership"));
            Assert.Equal(new DateTime(2027, 4, 5), Customer(backend, Bob).Status.NextBillingDate);

            await Send(phone, "tap Pause Membership");
            Assert.Contains("[Alert] Error: Error Pausing Membership.", await Send(phone, "tap Pause Membership"));
            Assert.False(Customer(backend, Bob).Status.HasPendingPause);
        }

        [Fact]
        public async Task PauseThenResumeWelcomesBack()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await ManageMembership(backend, Bob, BobPassword);

            await Send(phone, "tap Pause Membership");
            Assert.Contains("[Button Resume Membership]", await Send(phone, "tap Pause Membership"));
            Assert.Equal(new DateTime(2027, 1, 5), Customer(backend, Bob).Status.PauseStartDate);

            var resume = await Send(phone, "tap Resume Membership");
            Assert.Contains("Member pricing on extra tickets for friends.", resume);
            var welcome = await Send(phone, "tap Resume Membership");
            Assert.Contains("Welcome back to Movie Club!", welcome);
            Assert.Contains("No online fees.", welcome);
            await Send(phone, "tap Choose Your Movie");
            await Send(phone, "back");
            Assert.Contains("Tabs: *Home*", await Send(phone, "back"));
            Assert.False(Customer(backend, Bob).Status.HasPendingPause);
        }

        [Fact]
        public async Task CancelOnTheBillingSiteThenReactivate()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await ManageMembership(backend, Bob, BobPassword);
            await Send(phone, "back");
            await Send(phone, "back");
            var rewards = await Send(phone, "tap Rewards");
            Assert.Contains("[Button Upgrade Membership]", rewards);
            // A Platinum member short of the thresholds requalifies; his welcome and bulletin show.
            Assert.Contains("12 more tickets this year to earn Movie Club Platinum.", rewards);
            Assert.Contains("Learn More about Movie Club Platinum", rewards);
            Assert.Contains("Platinum Screening Night", rewards);
            await Send(phone, "tap Manage Your Membership");

            await Send(phone, "tap Cancel Membership");
            await Send(phone, "tap Cancel my membership");
            Assert.Contains("[Button Reactivate Membership]", await Send(phone, "tap Done"));
            Assert.Equal(AccountStatus.Canceled, Customer(backend, Bob).Status.AccountStatus);
            Assert.Contains("Your Movie Club membership has been canceled.", await Send(phone, "back"));
            await Send(phone, "tap Manage Your Membership");

            Assert.Contains("Your Movie Club membership has been reactivated.", await Send(phone, "tap Reactivate Membership"));
            Assert.Equal(AccountStatus.Active, Customer(backend, Bob).Status.AccountStatus);
        }

        [Fact]
        public async Task CancelPageOffersPauseSwitchOrKeep()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await ManageMembership(backend, Bob, BobPassword);

            await Send(phone, "tap Cancel Membership");
            Assert.Contains("== Manage Membership ==", await Send(phone, "tap Keep my membership"));

            await Send(phone, "tap Cancel Membership");
            await Send(phone, "tap Switch to Annual instead");
            Assert.Contains("Your plan is changing", await Send(phone, "tap Done"));
            await Send(phone, "tap View Movie Rewards");

            await Send(phone, "tap Cancel Membership");
            await Send(phone, "tap Pause for 3 months instead");
            Assert.Contains("Your membership will pause on January 5, 2027", await Send(phone, "tap Done"));
            var status = Customer(backend, Bob).Status;
            Assert.True(status.HasPendingPause);
            Assert.Equal(AccountStatus.PendingPlanChange, status.AccountStatus);
        }

        /// <summary>
        /// A member who has just joined is outside Platinum. Her progress counts her own orders
        /// (upcoming shows are pending), a purchase adds to it, View Details opens the same counts
        /// on the web, and Home shows them from the next start.
        /// </summary>
        [Fact]
        public async Task NewMembersPlatinumProgressCountsHerOrders()
        {
            await using var backend = await BackendServer.StartAsync();
            await using (var phone = await PhoneSession.Start(backend))
            {
                await phone.Send("tap Skip");
                await TicketTests.SignIn(phone, "ann@example.com", "Passw0rd!");
                await Send(phone, "tap Rewards");
                await Send(phone, "tap Upgrade to Movie Club");
                await Send(phone, "tap Join Annual");
                await Send(phone, "tap Visa ending 1111");
                await Send(phone, "tap Continue");
                Assert.Contains("2 tickets pending until your movie has played.", await Send(phone, "back"));

                await TicketTests.TapTomorrowsShowtime(phone);
                await phone.Send("tap F5");
                await phone.Send("tap F6");
                await phone.Send("tap Pay");
                await phone.Send("tap View your confirmation");
                await phone.Send("tap Close");
                Assert.Contains("4 tickets pending until your movie has played.", await Send(phone, "tap Rewards"));
                var web = await Send(phone, "tap View Details");
                Assert.Contains("/tier-progress/mobile?SelectedTab=1&CustomerId=7001&Token=", web);
                Assert.Contains("Ann Parker", web);
                Assert.Contains("Tickets: 0 of 12, 4 pending", web);
                await using var next = await PhoneSession.Start(backend, phone.DataFolder);
                Assert.Contains("This year: 0 of 12 tickets, 0 of 8 visits.", await next.Send("tap Not Now"));
            }
            Assert.Equal(0, Customer(backend, "ann@example.com").Status.SubscriptionTier);
        }

        [Fact]
        public async Task CourtesyPauseShowsItsNoticeAndHidesThePayment()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await TicketTests.SignIn(phone, "eve@example.com", "Pause2468!");
            await phone.Send("tap Not Now");
            Assert.Contains("[Web Your membership is on a courtesy pause", await Send(phone, "tap Rewards"));

            var manage = await Send(phone, "tap Manage Your Membership");
            Assert.Contains("we have paused your Movie Club membership at no cost", manage);
            Assert.DoesNotContain("7878", manage);
        }

        [Fact]
        public async Task FailedPaymentIsFixedOnTheBillingSite()
        {
            await using var backend = await BackendServer.StartAsync();
            var bob = Customer(backend, Bob);
            bob.Status.PaymentStatus = PaymentStatus.Invalid;
            bob.Status.PaymentErrorDesc = "Your card ending 4242 was declined.";
            await using var phone = await ManageMembership(backend, Bob, BobPassword);
            Assert.Contains("Payment Failed", phone.Screen);
            await Send(phone, "back");
            await Send(phone, "back");
            Assert.Contains("Your card ending 4242 was declined.", await Send(phone, "tap Rewards"));
            await Send(phone, "tap Manage Your Membership");

            await Send(phone, "tap Update Payment");
            await Send(phone, "tap Use Mastercard ending 5454");
            var managed = await Send(phone, "tap Done");

            Assert.DoesNotContain("Payment Failed", managed);
            Assert.Contains("************5454", managed);
            Assert.Equal(PaymentStatus.Valid, bob.Status.PaymentStatus);
            Assert.DoesNotContain("Payment Failed", await Send(phone, "back"));
        }
    }
}
