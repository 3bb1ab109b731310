using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Lanrovo.MobileApiServer;
using Xunit;

namespace Lanrovo.Tests
{
    /// <summary>
    /// Signing in, registering, resetting the password, two-step verification, the
    /// account pages and signing out.
    /// </summary>
    public class AccountTests
    {
        /// <summary>
        /// Carries out the command once alerts the Home feed raises behind the page are closed.
        /// </summary>
        private static async Task<string> Do(PhoneSession phone, string command)
        {
            var screen = await phone.Send("show");
            while (screen.Contains("[Alert] Loading Error") || screen.Contains("[Alert] Unable to Connect: Something went wrong"))
                screen = await phone.Send("answer OK");
            return await phone.Send(command);
        }

        /// <summary>
        /// A toast covers the page for two seconds.
        /// </summary>
        private static async Task<string> AfterToast(PhoneSession phone)
        {
            await Task.Delay(2500);
            return await phone.Send("show");
        }

        private static async Task SignIn(PhoneSession phone, string email, string password)
        {
            await Do(phone, "tap More");
            await Do(phone, "tap Sign In");
            await Do(phone, $"type Email {email}");
            await Do(phone, $"type Password {password}");
            await Do(phone, "tap Sign In");
        }

        private static async Task<PhoneSession> SignedInAtAccount(BackendServer backend, string email, string password)
        {
            var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await SignIn(phone, email, password);
            await Do(phone, "tap More");
            await Do(phone, "tap Your Account");
            return phone;
        }

        private static SeedCustomer Customer(BackendServer backend, int id) => backend.Data.Customers.Single(c => c.Customer.Id == id);

        [Fact]
        public async Task SignInChecksItsFieldsAndPasswordAndSurvivesARestart()
        {
            var data = Directory.CreateTempSubdirectory("lanrovo-phone-").FullName;
            await using var backend = await BackendServer.StartAsync();
            await using (var phone = await PhoneSession.Start(backend, data))
            {
                await phone.Send("tap Skip");
                await Do(phone, "tap More");
                await Do(phone, "tap Sign In");
                var empty = await Do(phone, "tap Sign In");
                Assert.Contains("Must enter email address to sign in.", empty);
                Assert.Contains("Must enter password to sign in.", empty);

                await Do(phone, "type Email bob@example.com");
                await Do(phone, "type Password Wrong");
                Assert.Contains("[Alert] Error Signing In: Invalid user name or password.", await Do(phone, "tap Sign In"));
                await phone.Send("answer OK");

                await Do(phone, "back");
                await Do(phone, "tap Your Rewards");
                await Do(phone, "type Email ann@example.com");
                await Do(phone, "type Password Passw0rd!");
                Assert.Contains("Tabs: Home | Movies | Theatres | *Rewards* | More", await Do(phone, "tap Sign In"));
                Assert.Contains("Sign Out", await Do(phone, "tap More"));
            }
            await using (var again = await PhoneSession.Start(backend, data))
            {
                Assert.Contains("Hi, Ann", await Do(again, "tap Your Account"));
            }
            Directory.Delete(data, true);
        }

        [Fact]
        public async Task RegisterChecksEveryFieldAndTheAgreementThenOffersTwoStepVerification()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await Do(phone, "tap More");
            await Do(phone, "tap Register");
            await Do(phone, "type Email cat@example");
            await Do(phone, "type Confirm Email cat@example.com");
            await Do(phone, "type Password short");
            await Do(phone, "type Phone 816555");
            await Do(phone, "type ZIP Code 641");
            var errors = await Do(phone, "tap Register");
            Assert.Contains("Email Address & Confirm Email do not match.", errors);
            Assert.Contains("Must enter First Name.", errors);
            Assert.Contains("Please enter a valid 10-digit phone number.", errors);
            Assert.Contains("Please enter a valid 5-digit ZIP code.", errors);

            await Do(phone, "type Email cat@example.com");
            await Do(phone, "type Password Kitty2024!");
            await Do(phone, "type First Name Cat");
            await Do(phone, "type Last Name Stevens");
            await Do(phone, "type Phone 8165550000");
            await Do(phone, "type ZIP Code 64111");
            Assert.Contains("[Alert] Must Agree", await Do(phone, "tap Register"));
            await phone.Send("answer OK");
            Assert.Contains("[x]", await Do(phone, "tap I agree"));

            var offer = await Do(phone, "tap Register");
            Assert.Contains("Your account was successfully created.", offer);
            Assert.Contains("[Button Yes, Enable 2FA]", offer);
            Assert.Equal("Stevens", backend.Data.CustomerByEmail("cat@example.com").Customer.LastName);
        }

        [Fact]
        public async Task ForgotPasswordNeedsAnAddressTheServiceKnowsThenConfirms()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await Do(phone, "tap More");
            await Do(phone, "tap Sign In");
            await Do(phone, "tap Forgot");
            Assert.Contains("Must enter Email Address.", await Do(phone, "tap Send"));
            await Do(phone, "type Email Address nobody@example.com");
            Assert.Contains("[Alert] Error Sending Request: The e-mail address was not valid.", await Do(phone, "tap Send"));
            await phone.Send("answer OK");
            await Do(phone, "type Email Address ann@example.com");
            Assert.Contains("Check Your Email to Continue", await Do(phone, "tap Send"));
            Assert.Contains("== SignInPage ==", await Do(phone, "tap ic_close"));
        }

        [Fact]
        public async Task ANewDeviceIsVerifiedWithTheCodeSentAtSignIn()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await SignIn(phone, "dee@example.com", "Verify789!");
            Assert.Contains("Select your authentication method", await Do(phone, "show"));

            await Do(phone, "tap Phone");
            await AfterToast(phone);
            await Do(phone, "type verification 000000");
            Assert.Contains("You have 2 more attempt(s)", await Do(phone, "tap Verify Device"));
            await phone.Send("answer Okay");

            await Do(phone, $"type verification {Customer(backend, 7003).Code}");
            Assert.Contains("Your Device has Been Verified", await Do(phone, "tap Verify Device"));
            Assert.Equal(2, Customer(backend, 7003).VerifiedDevices.Count);
            Assert.Contains("Sign Out", await Do(phone, "tap Done"));

            await Do(phone, "tap Your Account");
            // What the sign-in loads is loaded once the device is verified.
            Assert.Contains("300\nPoints", await Do(phone, "tap ic_expand.png"));
            await Do(phone, "tap Update Email Address");
            await Do(phone, "tap Email");
            await AfterToast(phone);
            await Do(phone, $"type verification {Customer(backend, 7003).Code}");
            Assert.Contains("Confirm Email Address", await Do(phone, "tap Verify 2FA"));
            await Do(phone, "tap Close");

            await Do(phone, "tap Two-Factor Authentication");
            await Do(phone, "tap switch");
            await Do(phone, "tap Email");
            await AfterToast(phone);
            await Do(phone, $"type verification {Customer(backend, 7003).Code}");
            Assert.Contains("Two-factor authentication disabled", await Do(phone, "tap Verify 2FA"));
            Assert.False(Customer(backend, 7003).Customer.MFAEnrolled);
        }

        [Fact]
        public async Task TwoStepVerificationIsTurnedOnAndRemovingThisDeviceSignsOut()
        {
            await using var backend = await BackendServer.StartAsync();
            Customer(backend, 7001).Customer.Phone = null;
            await using var phone = await SignedInAtAccount(backend, "ann@example.com", "Passw0rd!");
            await Do(phone, "tap Two-Factor Authentication");
            await Do(phone, "tap switch");
            await Do(phone, "tap Phone");
            await Do(phone, "type Phone Number 816555");
            Assert.Contains("Please enter a valid 10-digit phone number.", await Do(phone, "tap Save"));
            await Do(phone, "type Phone Number 8165559999");
            await Do(phone, "tap Save");
            await AfterToast(phone);
            Assert.Equal("8165559999", Customer(backend, 7001).Customer.Phone);
            await Do(phone, $"type verification {Customer(backend, 7001).Code}");
            await Do(phone, "tap Verify and Enable 2FA");
            Assert.True(Customer(backend, 7001).Customer.MFAEnrolled);

            var devices = await Do(phone, "tap Manage Authorized Devices");
            Assert.Contains("Pixel 7", devices);
            await Do(phone, "tap ic_delete");
            var more = await AfterToast(phone);
            Assert.Contains("Sign In", more);
            Assert.DoesNotContain("Sign Out", more);
            Assert.Empty(Customer(backend, 7001).VerifiedDevices);
        }

        [Fact]
        public async Task AccountHubShowsTheProgramAndProfileEditsAreChecked()
        {
            await using var backend = await BackendServer.StartAsync();
            await using (var bob = await SignedInAtAccount(backend, "bob@example.com", "Secret123!"))
            {
                Assert.Contains("Movie Club Member", bob.Screen);
                Assert.Contains("You must have redeemed rewards to use this feature.", await Do(bob, "tap Your Rewards"));
                await bob.Send("answer OK");
                await Do(bob, "tap Personal Information");
                await Do(bob, "type Email Address bobby@example.com");
                await Do(bob, "type Confirm Email Address bobby@example.com");
                Assert.Contains("[Button Personal Information]", await Do(bob, "tap Save"));
                Assert.Equal("bobby@example.com", Customer(backend, 7002).Customer.Email);
            }
            await using var phone = await SignedInAtAccount(backend, "ann@example.com", "Passw0rd!");
            Assert.Contains("Movie Fan Member", phone.Screen);
            Assert.Contains("[Button Lanrovo Cash]", phone.Screen);
            var summary = await Do(phone, "tap ExpandedRewards");
            Assert.Contains("1250", summary);
            Assert.Contains("250 points expire on Jan 31", summary);

            Assert.Contains("[Entry : 64105]", await Do(phone, "tap Personal Information"));
            await Do(phone, "type ZIP Code 641");
            Assert.Contains("Please enter a valid 5-digit ZIP code.", await Do(phone, "tap Save"));
            await Do(phone, "type First Name Annie");
            await Do(phone, "type ZIP Code 64106");
            await Do(phone, "type Gender Female");
            Assert.Contains("[Button Personal Information]", await Do(phone, "tap Save"));
            var ann = Customer(backend, 7001).Customer;
            Assert.Equal(("Annie", "64106"), (ann.FirstName, ann.PostalCode));
            Assert.Equal(Lanrovo.Framework.Enums.Customer.GenderType.Female, ann.Gender);
        }

        [Fact]
        public async Task ChangingEmailOrPasswordNeedsTheCurrentPassword()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await SignedInAtAccount(backend, "ann@example.com", "Passw0rd!");

            await Do(phone, "tap Change Password");
            Assert.Contains("== YourAccountPage ==", await phone.Send("back"));
            Assert.Contains("== Saved Payment Methods ==", await Do(phone, "tap Saved Payment Methods"));
            await phone.Send("back");
            await Do(phone, "tap Update Email Address");
            await Do(phone, "type Email Address ann.parker@example.com");
            await Do(phone, "type Confirm Email Address ann.parker@example.com");
            await Do(phone, "type Password nope");
            Assert.Contains("[Alert] Error Updating Email: Invalid password provided.", await Do(phone, "tap Save"));
            await phone.Send("answer OK");
            await Do(phone, "type Password Passw0rd!");
            await Do(phone, "tap Save");
            Assert.Equal("ann.parker@example.com", Customer(backend, 7001).Customer.Email);

            await Do(phone, "tap Change Password");
            await Do(phone, "type Current Password wrong1234");
            await Do(phone, "type New Password short");
            Assert.Contains("Password must be at least 8 characters.", await Do(phone, "tap Save"));
            await Do(phone, "type New Password BetterPass1!");
            Assert.Contains("[Alert] Error changing password: Current password did not match this account.", await Do(phone, "tap Save"));
            await phone.Send("answer OK");
            await Do(phone, "type Current Password Passw0rd!");
            Assert.Contains("[Button Change Password]", await Do(phone, "tap Save"));
            Assert.Equal("BetterPass1!", Customer(backend, 7001).Password);
        }

        [Fact]
        public async Task ShippingAddressCardAndEmailSubscriptionAreSaved()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await SignedInAtAccount(backend, "ann@example.com", "Passw0rd!");

            Assert.Contains("[Entry : 1400 Main St]", await Do(phone, "tap Shipping Address"));
            await Do(phone, "type Address Line 1 (No PO Boxes) 200 Grand Blvd");
            await Do(phone, "type ZIP Code 6410");
            Assert.Contains("Please enter a valid 5-digit ZIP code.", await Do(phone, "tap Save"));
            await Do(phone, "type ZIP Code 64108");
            Assert.Contains("Your shipping address has been updated.", await Do(phone, "tap Save"));
            await phone.Send("answer OK");
            Assert.Equal(("200 Grand Blvd", "64108"), (Customer(backend, 7001).ShippingAddress.AddressLine1, Customer(backend, 7001).ShippingAddress.Zip));

            await Do(phone, "tap Saved Payment Methods");
            await Do(phone, "tap Add a Payment Method");
            await Do(phone, "type Card Number (no spaces) 4111111111111112");
            await Do(phone, "type Exp Month 12");
            await Do(phone, "type Exp Year 2028");
            await Do(phone, "type Billing ZIP Code 64105");
            await Do(phone, "type Card Security Code 123");
            Assert.Contains("Please enter a valid Visa", await Do(phone, "tap Save"));
            await Do(phone, "type Card Number (no spaces) 4111111111111111");
            Assert.Contains("Your default payment method has been updated.", await Do(phone, "tap Save"));
            Assert.Contains("**** **** **** 1111", await phone.Send("answer OK"));
            Assert.Equal("VISA", Customer(backend, 7001).PaymentMethod.CardType);

            await Do(phone, "back");
            await Do(phone, "tap Email Subscriptions");
            await Do(phone, "tap No");
            Assert.Contains("You've been unsubscribed from Lanrovo emails.", await Do(phone, "tap Save"));
            Assert.False(Customer(backend, 7001).EmailSubscriber);
        }

        [Fact]
        public async Task LanrovoCashShowsTheStoreCreditBalance()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await SignedInAtAccount(backend, "ann@example.com", "Passw0rd!");
            Assert.Contains("12.50", await Do(phone, "tap Lanrovo Cash"));
            Assert.Contains("What is Lanrovo Cash?", await Do(phone, "tap Lanrovo Cash FAQ"));
        }

        [Fact]
        public async Task SigningOutRebuildsTheRewardsAndMoreTabs()
        {
            await using var backend = await BackendServer.StartAsync();
            await using var phone = await PhoneSession.Start(backend);
            await phone.Send("tap Skip");
            await SignIn(phone, "ann@example.com", "Passw0rd!");
            Assert.Contains("Hi, Ann", await Do(phone, "tap Rewards"));
            await Do(phone, "tap More");
            var more = await Do(phone, "tap Sign Out");
            Assert.Contains("Sign In", more);
            Assert.DoesNotContain("Sign Out", more);
            Assert.Contains("[Web", await Do(phone, "tap Rewards"));
        }
    }
}
