/*
 * Backs a testing screen whose commands each open a test or sample page, or exercise one app
 * service on its own. The constructor assigns every command to its handler. Most handlers only
 * navigate. Others post a local notification through Shiny, fill confirmation pages with fixed
 * sample data, generate aged mock notifications, or repeatedly show and dismiss the progress
 * indicator. The only state that reaches beyond a single handler is the static service address,
 * which the ticket confirmation test may set.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Forms;
using Shiny;
using System.Collections.Generic;
using Shiny.Jobs;
using Autofac.Core;
using Lanrovo.Mobile.Common.Interfaces;
using Lanrovo.Framework.Enums.Mobile;
using Shiny.Notifications;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TestingViewModel : TalvabexViewModel
    {
        /// <summary>
        /// Exposes the app singleton's device id so the page can show it.
        /// </summary>
        public string DeviceID => MobileApp.Instance.DeviceId;

        /// <summary>
        /// Async handlers are wrapped by SetupAsyncCommand; the synchronous ones use plain
        /// Xamarin.Forms Command objects.
        /// </summary>
        public TestingViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Testing";

            DelayBillingPageCommand = SetupAsyncCommand(DelayBillingPageHandler, true);
            ShowAllGeofencesCommand = SetupAsyncCommand(ShowAllGeofencesHandler, true);
            ShowTestRatingMgr = new Command(ShowTestRatingMgrHandler);
            ShowDeepLinking = new Command(ShowDeepLinkingHandler);
            CreateConcessionsConfirmaton = SetupAsyncCommand(CreateConcessionsHandlerHandler, true);
            TestTicketConfirmaton = SetupAsyncCommand(TestTicketConfirmationHandler, true);
            CreateAgedNotifications = new Command(CreateAgedNotificationsHandler);
            TestSvgImagesView = new Command(TestSvgImagesViewHandler);
            AgreementsTesting = new Command(AgreementsTestingHandler);
            TestThemeLabelStylesCommand = new Command(TestThemeLabelStyles);
            TestMultiTapCommand = new Command(TestMultiTapHandler);
            TestFacebookAPICommand = new Command(TestFacebookAPIHandler);
            TestProgressCommand = SetupAsyncCommand(TestProgressHandler);
            SendLocalNotificatonCommand = SetupAsyncCommand(SendLocalNotificatonHandler, true);
            TestTSCollectionCommand = SetupAsyncCommand(TestTSCollectionHandler, true);
            TestNotchedPageCommand = SetupAsyncCommand(TestNotchedPageHandler, true);
        }

        public ICommand TestNotchedPageCommand { get; protected set; }
        private async Task TestNotchedPageHandler()
        {
            await Navigate<TestNotchedViewModel>(true);
        }

        public ICommand DelayBillingPageCommand { get; protected set; }
        private async Task DelayBillingPageHandler()
        {
            await Navigate<DelayBillingViewModel>(true);
        }
        public ICommand ShowAllGeofencesCommand { get; protected set; }
        private async Task ShowAllGeofencesHandler()
        {
            await Navigate<TestAllGeoFencesViewModel>(true);
        }

        public ICommand SendLocalNotificatonCommand { get; protected set; }
        private async Task SendLocalNotificatonHandler()
        {
            // The notification manager comes from Shiny's host container rather than from the
            // Autofac scope held by this view model.
            var manager = ShinyHost.Resolve<INotificationManager>();
            // Any access state other than Available skips sending and shows an alert instead.
            var result = await manager.RequestAccess();

            if (result == Shiny.AccessState.Available)
            {
                await manager.Send("Local Notification", "This is a test local notification");
            }
            else
            {
                ShowAlert("Local Notification", "You didn't approve access for local notifications!", "OK");
            }
        }

        public ICommand ShowTestRatingMgr { get; protected set; }
        private void ShowTestRatingMgrHandler()
        {
            // Navigate is awaited in the async handlers, but here its result is not awaited, so
            // the handler returns before navigation finishes.
            Navigate<TestRatingMgrViewModel>(true);
        }

        public ICommand ShowDeepLinking { get; protected set; }
        private void ShowDeepLinkingHandler()
        {
            // The deep linking command only shows a not-implemented alert.
            ShowAlert("Not implemented", "This feature has not been implemented yet.", "OK");
        }

        public ICommand TestTicketConfirmaton { get; protected set; }
        private async Task TestTicketConfirmationHandler()
        {
            // The shared HttpServiceClient address is filled from the current environment only
            // when it is empty, so an address already set elsewhere is kept.
            if (string.IsNullOrEmpty(HttpServiceClient.GlobalServiceAddress))
            {
                HttpServiceClient.GlobalServiceAddress = MobileApp.Instance.AppEnvironment.BaseServiceUrl;
            }
            // A fixed confirmation id with PurchaseCompletion false opens the confirmation page
            // for an existing order rather than after a new purchase.
            var purchaseParams = new BuyTicketsConfirmationViewModel.Parameters()
            {
                EmailId = "tester@company.example",
                ConfirmationId = 2318371320026,
                PurchaseCompletion = false
            };

            // Opened modally rather than pushed onto the navigation stack.
            await NavigateModal<BuyTicketsConfirmationViewModel, BuyTicketsConfirmationViewModel.Parameters>(purchaseParams, true);

        }

        public ICommand CreateConcessionsConfirmaton { get; protected set; }
        private async Task CreateConcessionsHandlerHandler()
        {
            // The mock order is serialized with Newtonsoft.Json because the concessions page takes
            // its confirmation as a JSON string.
            var conclusionOrder = CreateMockConcessionConfirmation();

            // ConfirmationId matches the Confirmation number inside the mock, so the id and the
            // JSON describe the same order.
            var parameter = new BuyConcessionsConfirmationViewModel.Parameters()
            {
                ConfirmationId = 2318347354247,
                ConcessionsConfirmationJson = Newtonsoft.Json.JsonConvert.SerializeObject(conclusionOrder),
                EmailId = "tester@company.example",
                PurchaseCompletion = false
            };

            await NavigateModal<BuyConcessionsConfirmationViewModel, BuyConcessionsConfirmationViewModel.Parameters>(parameter, true);

            return;
        }

        /// <summary>
        /// Builds a concession order from fixed sample values. TransactionDate is the current time
        /// and StartTime is two hours later, so the show is always in the future. The order Amount,
        /// 38.76, equals the single payment's amount.
        /// </summary>
        private ConcessionConfirmation CreateMockConcessionConfirmation()
        {
            return new ConcessionConfirmation()
            {
                Confirmation = 2318347354247,
                OrderNumber = "7734",
                ConcessionsDeliveryFee = 3.00M,
                TransactionDate = DateTime.Now,
                Title = "The Related Movie",
                MovieImageUrl = "https://cdn.example/media/79528/poster.jpg",
                Theater = new BasicTheater()
                {
                    Name = "Sample Theater and XD",
                    City = "Plano",
                    StateAbbreviation = "TX",
                    Id = 12
                },
                StartTime = DateTime.Now.AddHours(2),
                ConcessionInstructionHeader = "Food & Drink Delivery",
                ConcessionInstruction = "Your order will be delivered to your seat between 9:25 pm - 9:45 pm",
                ConcessionFulfillmentMessage = "Delivery to seat",
                ConcessionDeliveryMessage = "9:25PM - 9:45PM",
                Amount = 38.76M,
                ConcessionItems = new List<ConcessionItem>()
                {
                    new ConcessionItem()
                    {
                        ProductName = "Coke",
                        Quantity = 1,
                        ProductSubTotal = 5.99M
                    },
                    new ConcessionItem()
                    {
                        ProductName = "Large Popcorn",
                        Quantity = 2,
                        ProductSubTotal = 12.99M
                    }
                },
                Payments = new List<Payment>()
                {
                    new Payment()
                    {
                        PaymentType = "Visa",
                        CardNumber = "....0056",
                        Amount = 38.76M
                    }
                },
                SubscriptionsSavings = new List<SubscriptionsSaving>()
                {
                    new SubscriptionsSaving()
                    {
                        Title = "20% Off Food & Drink",
                        Amount = 7.76M
                    }
                },
                Coupons = new List<Coupon>()
                {
                    new Coupon()
                    {
                        Title = "Test Coupon 1",
                        Amount = 3.25M,
                        PromoCode = "BXGY Test"
                    },
                    new Coupon()
                    {
                        Title = "Premium MC Member",
                        Amount = 5.00M,
                        PromoCode = "PMC"
                    }
                }
            };
        }

        public ICommand CreateAgedNotifications { get; protected set; }

        /// <summary>
        /// Mock notifications are generated through the NotificationsMgr singleton, with no
        /// navigation.
        /// </summary>
        private void CreateAgedNotificationsHandler()
        {
            NotificationsMgr.Instance.GenerateAgedMockNotifications();
        }
        public ICommand TestSvgImagesView { get; protected set; }

        private void TestSvgImagesViewHandler()
        {
            Navigate<TestSvgImagesViewModel>(true);
        }

        public ICommand AgreementsTesting { get; protected set; }

        private void AgreementsTestingHandler()
        {
            Navigate<TestAgreementsViewModel>(true);
        }

        public ICommand TestThemeLabelStylesCommand { get; }
        private void TestThemeLabelStyles()
        {
            Navigate<TestThemeLabelStylesViewModel>(true);
        }

        public ICommand TestMultiTapCommand { get; protected set; }

        private void TestMultiTapHandler()
        {
            Navigate<TestMultiTapViewModel>(true);
        }

        public ICommand TestFacebookAPICommand { get; protected set; }
        private void TestFacebookAPIHandler()
        {
            Navigate<TestFacebookAPIViewModel>(true);
        }

        public ICommand TestProgressCommand { get; protected set; }
        private async Task TestProgressHandler()
        {
            // The run takes about 32 seconds: 2 seconds at the start, then ten rounds of 2 seconds
            // shown and 1 second dismissed.
            ShowProgress();
            await Task.Delay(2000);

            // A toast and an alert appear while the progress indicator is still showing, to test
            // how they overlap.
            ShowPopToast("Test PopToast", 5000);
            ShowAlert("Test", "Test Message", "Okay");

            for (int x = 0; x < 10; x++)
            {
                await Task.Delay(2000);
                Console.WriteLine("**** Doing DismissProgress ****");
                DismissProgress();
                await Task.Delay(1000);
                Console.WriteLine("**** Doing ShowProgress ****");
                ShowProgress();
            }

            // Each round ends with ShowProgress, so a final dismiss is needed before the closing
            // toast.
            DismissProgress();
            Console.WriteLine("**** End of Test ****");
            ShowToast("Done with BTProgress Test");
        }

        public ICommand TestTSCollectionCommand { get; protected set; }
        private async Task TestTSCollectionHandler()
        {
            await Navigate<TestTSCollectionViewModel>(true);
        }
    }
}
