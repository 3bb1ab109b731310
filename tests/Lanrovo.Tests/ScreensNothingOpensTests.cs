using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Host;
using Lanrovo.Mobile.Forms;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.MobileApiServer;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xunit;

namespace Lanrovo.Tests
{
    /// <summary>
    /// The screens that nothing in the app opens (the README's "Screens nothing opens"): a phone
    /// runs in this process, the app's own navigation opens each one, and their rules run against
    /// the backend stand-in.
    /// </summary>
    public class ScreensNothingOpensTests : IClassFixture<ScreensNothingOpensTests.PhoneInThisProcess>
    {
        public sealed class PhoneInThisProcess : IAsyncLifetime
        {
            private string _data;

            public BackendServer Backend { get; private set; }
            public Phone Phone { get; private set; }

            public async Task InitializeAsync()
            {
                _data = Directory.CreateTempSubdirectory("lanrovo-phone-").FullName;
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", _data);
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en-US");
                Backend = await BackendServer.StartAsync();
                Phone = await Phone.Start(Backend.Url);
                await Phone.Run("tap Skip");
            }

            public async Task DisposeAsync()
            {
                await Backend.DisposeAsync();
                Directory.Delete(_data, true);
            }
        }

        private readonly PhoneInThisProcess _phone;

        public ScreensNothingOpensTests(PhoneInThisProcess phone)
        {
            _phone = phone;
        }

        private Task<string> Run(string command) => _phone.Phone.Run(command);

        private Task<string> Run(Func<Task> code) => _phone.Phone.Run(code);

        private Task SignIn(string email, string password) => Run(() => Account.Instance.LoginAsync(email, password));

        [Fact]
        public async Task DeletingTheAccountSignsOutAndShowsTheNotice()
        {
            await SignIn("ann@example.com", "Passw0rd!");

            Assert.Contains("Deleting your account removes your rewards", await Run(() => App.Current.NavigationService.NavigateModal<AccountDeleteViewModel>()));
            var notice = await Run("tap Send Delete Verification");

            Assert.Contains("Deletion is PERMANENT and CANNOT BE REVERSED.", notice);
            Assert.False(Account.Instance.IsLoggedIn);
            Assert.True(_phone.Backend.Data.CustomerByEmail("ann@example.com").DeletionRequested);
            await Run(() => App.Current.NavigationService.DismissModal());
        }

        [Fact]
        public async Task StoreCreditRefundsOnceThenShowsItsFailure()
        {
            await SignIn("ann@example.com", "Passw0rd!");
            var credit = _phone.Backend.Data.CustomerByEmail("ann@example.com").StoreCredits.Single();

            var verify = await Run(() => App.Current.NavigationService.NavigateModal<StoreCreditRefundVerifyViewModel, StoreCreditRefundVerifyViewModel.Paramters>(
                new StoreCreditRefundVerifyViewModel.Paramters { StoreCredit = credit }));
            Assert.Contains("Refund Total $12.50", verify);
            Assert.Contains("Refund successful!", await Run("tap Complete Refund"));
            await Run("answer OK");

            var failed = await Run("tap Complete Refund");
            Assert.Contains("We could not refund this order.", failed);
            await Run(() => App.Current.NavigationService.DismissModal());
        }

        [Fact]
        public async Task RenamingAGiftCardTakesOnlyLettersNumbersAndSpaces()
        {
            await SignIn("ann@example.com", "Passw0rd!");
            var ann = _phone.Backend.Data.RewardsOf(_phone.Backend.Data.CustomerByEmail("ann@example.com"));
            var card = new GiftCard { Name = "Card", Number = "6006490000000009", Balance = 5 };
            ann.GiftCards.Add(card);
            RenameGiftCardViewModel rename = null;

            await Run(() =>
            {
                rename = App.Current.Container.Resolve<RenameGiftCardViewModel>();
                rename.Prepare(new RenameGiftCardViewModel.Parameters { GiftCard = new GiftCard { Name = "Card", Number = card.Number } });
                rename.GiftCardName.Value = "Prize!";
                rename.RenameGiftCardCommand.Execute(null);
                return Task.CompletedTask;
            });
            Assert.False(rename.GiftCardName.IsValid);
            Assert.Equal("Card", card.Name);

            await Run(() =>
            {
                rename.GiftCardName.Value = "Office Prize";
                rename.RenameGiftCardCommand.Execute(null);
                return Task.CompletedTask;
            });
            Assert.Equal("Office Prize", card.Name);
        }

        [Fact]
        public async Task LoyaltyHistoryListsThePointsAndOpensARedeemedReward()
        {
            await SignIn("ann@example.com", "Passw0rd!");

            var history = await Run(() => App.Current.NavigationService.NavigateModal<LoyaltyHistoryViewModel>());
            Assert.Contains("== Connections History ==", history);
            Assert.Contains("Ticket purchase", history);
            Assert.Contains("120 Points", history);
            Assert.Contains("POP7001901", await Run("tap Free Small Popcorn"));
            await Run(() => App.Current.NavigationService.DismissModal());
        }

        [Fact]
        public async Task CineModeKeepsTheScreenUntilTurnedOffAndListsTheRewardsItsMinutesEarned()
        {
            await Run(() => App.Current.NavigationService.NavigateModal<CineModeViewModel>());
            Assert.Contains("You're in CineMode.", await Run("tap Turn On CineMode"));
            Assert.Contains("Please turn off CineMode prior to leaving the screen.", await Run("back"));
            await Run("answer OK");
            Assert.DoesNotContain("You're in CineMode.", await Run("tap Turn Off CineMode"));
            await Run("back");

            // What the phone's CineMode service records for a 45-minute session.
            await Run(() => CineMode.Instance.RecordUsageAsync(DateTime.UtcNow, 45));
            Assert.Contains("Free Small Soft Drink", await Run(() => App.Current.NavigationService.NavigateModal<CineModeRewardsViewModel>()));
            Assert.Contains("CINE1", await Run("tap Free Small Soft Drink"));
            await Run(() => App.Current.NavigationService.DismissModal());
        }

        /// <summary>
        /// The app decides it is offline only at its start, and an offline start shows no rewards
        /// information; here the app loses its connection with that page open.
        /// </summary>
        [Fact]
        public async Task RewardsInformationRefusesSignUpWhileTheAppIsOffline()
        {
            Assert.Contains("[Link Join Movie Rewards]", await Run(() => App.Current.NavigationService.NavigateModal<MovieRewardsInfoViewModel>()));
            try
            {
                MobileApp.Instance.Mode = MobileAppMode.Offline;
                Assert.Contains("You must be online to sign up.", await Run("tap Join Movie Club"));
                await Run("answer OK");
                Assert.Contains("You must be online to sign up.", await Run("tap Join Movie Rewards"));
                await Run("answer OK");
            }
            finally
            {
                MobileApp.Instance.Mode = MobileAppMode.Online;
                await Run(() => App.Current.NavigationService.DismissModal());
            }
        }

        [Fact]
        public async Task TheEnvironmentPickerListsTheServersAndLeadsToTesting()
        {
            var picker = await Run(() => App.Current.NavigationService.NavigateModal<TestEnvironmentViewModel>());
            Assert.Contains("Choose Your Environment", picker);
            Assert.Contains("Not implemented", await Run("tap Custom URL"));
            await Run("answer OK");
            Assert.Contains("Create Aged Notifications", await Run("tap Testing"));
            await Run(() => App.Current.NavigationService.DismissModal());
        }
    }
}
