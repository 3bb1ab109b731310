/*
 * Shows a signed-out user today's tickets from locally stored confirmations. LoadLocalTickets
 * reads ticket and concession confirmations from Account.Instance and turns those inside a time
 * window into mini view models on the main thread. It fills TicketShowtimes and
 * CombinedConfirmationViewModels, then sets the panel flags and the countdown's list from the
 * ticket count. It runs on Initialize, after a logout through Instance_LoginStateChanged, and when
 * a TicketPurchasedMessage arrives while no user is logged in. The message subscription made in
 * the constructor is removed in Stop.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class SignedOutUserExpandedViewModel : SignedOutUserViewModel
    {
        /// <summary>
        /// These ObservableProperty fields generate public ShowYourTickets, ShowExpandedPanel and
        /// CountDownViewModel properties that raise change notifications. LoadLocalTickets sets the
        /// first two together.
        /// </summary>
        [ObservableProperty]
        private bool _showYourTickets = false;

        [ObservableProperty]
        private bool _showExpandedPanel;

        [ObservableProperty]
        private TalvabexCountDownViewModel _countDownViewModel;

        public string YourTicketsSectionTitle => "For Today";
        public string YourTicketsSectionButtonTitle => "View All Tickets";

        [RelayCommand]
        private void TogglePanel()
        {
            ShowExpandedPanel = !ShowExpandedPanel;
        }

        [RelayCommand]
        private async Task ShowViewAllTickets()
        {
            // Navigation to the upcoming-tickets list happens only when ValidatedUser returns
            // true; a false result does nothing.
            var authenticationResult = await ValidatedUser($"Verify with {Account.Instance.AuthType}",
                $"Verify your {Account.Instance.AuthTypeScanCaption} to see your tickets.");
            if (authenticationResult)
            {
                TransactionsViewModel.Parameters param = new()
                {
                    DisplayFilter = TransactionsViewModel.DisplayFilter.UpcomingTickets
                };

                // NOTE: Tranasctions is not all users, just my tickets
                await this.Navigate<TransactionsViewModel, TransactionsViewModel.Parameters>(param, true);
            }
        }

        public ObservableRangeCollection<ConfirmationShowtimeMiniViewModel> TicketShowtimes { get; set; } = new();
        public ObservableRangeCollection<object> CombinedConfirmationViewModels { get; protected set; } = new();

        public SignedOutUserExpandedViewModel(ILifetimeScope scope) :
            base(scope)
        {
            MakeThreadSafe(TicketShowtimes);
            MakeThreadSafe(CombinedConfirmationViewModels);
            SubscribeToMessages();
            // Assigning the backing field directly skips change notification, which is not needed
            // while the object is still being constructed.
            _countDownViewModel = new(scope)
            {
                MinutesToDisplayMessageAfterCountDown = 20,
                TimerElapsedInterval = TimeSpan.FromMinutes(1),
            };
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            //Load local tickets before shoing the home screen
            await LoadLocalTickets();
        }

        /// <summary>
        /// Because this is async void, the try/catch keeps a failed reload from escaping the event
        /// handler. On logout the local tickets are reloaded before the base handler runs.
        /// </summary>
        protected override async void Instance_LoginStateChanged(object sender, LoginStateChangedArgs e)
        {
            try
            {
                if (!e.IsLoggedIn)
                    await LoadLocalTickets();

                base.Instance_LoginStateChanged(sender, e);
            }
            catch (Exception ex) { MobileApp.Instance.LogException(ex); }
        }

        public override void Stop()
        {
            base.Stop();

            // UnregisterAll drops every message registration this instance holds. The subscription
            // is made only in the constructor, so a stopped instance no longer reacts to
            // purchases.
            UnSubcribeToMessages();
        }

        public async Task LoadLocalTickets()
        {
            try
            {
                // CombinedConfirmationViewModels is cleared on the calling thread, while
                // TicketShowtimes is cleared and both collections are refilled inside the
                // main-thread call.
                CombinedConfirmationViewModels.Clear();

                var localTicketConfirmations = Account.Instance.GetLocalTicketConfirmations(false);
                var localConcessionConfirmation = Account.Instance.GetLocalConcessionsConfirmations(false);

                // The window runs from one hour before now to 05:59:59 the next morning. At 20:30
                // it spans 19:30 today to 05:59:59 tomorrow, so showtimes after midnight still
                // count as today's.
                DateTime startCutOff = DateTime.Now.AddMinutes(-60); // Approaching and Current Showtimes
                DateTime endCutOff =
                    DateTime.Now
                    .Date.AddDays(1).AddHours(5).AddMinutes(59).AddSeconds(59); // Todays showtimes

                await Xamarin.Forms.Device.InvokeOnMainThreadAsync(() =>
                {
                    TicketShowtimes.Clear();
                    var ticketMiniViewModels = localTicketConfirmations.ToShowtimeMiniViewModels(Scope, startCutOff, endCutOff); ;
                    var concessionMiniViewModels = localConcessionConfirmation.ToConcessionMiniViewModels(Scope, startCutOff, endCutOff);

                    TicketShowtimes.AddRange(ticketMiniViewModels);
                    var combintedMiniViewModesl = ticketMiniViewModels.CombineConfirmationMiniViewModels(concessionMiniViewModels);
                    CombinedConfirmationViewModels.AddRange(combintedMiniViewModesl);
                });

                // Both flags follow only the ticket count, so concession confirmations on their
                // own leave the section hidden.
                ShowYourTickets = TicketShowtimes.Count > 0;
                ShowExpandedPanel = TicketShowtimes.Count > 0;
                if (ShowYourTickets)
                {
                    // The countdown gets a new collection copied from TicketShowtimes, so later
                    // changes to TicketShowtimes do not reach it until the next load.
                    CountDownViewModel.ConfirmedShowtimes = new ObservableCollection<ConfirmationShowtimeMiniViewModel>(TicketShowtimes);
                    MakeThreadSafe(CountDownViewModel.ConfirmedShowtimes);
                    RaisePropertyChanged(nameof(TicketShowtimes));
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and traced but not rethrown, leaving the collections in
                // whatever state they had reached.
                MobileApp.Instance.LogException(ex);
                MobileApp.Instance.TraceError("SignedOutUserViewModel", ex.ToString());
            }
        }

        private void SubscribeToMessages()
        {
            WeakReferenceMessenger.Default.Register<TicketPurchasedMessage>(this, OnTicketPurchased);
        }
        private void UnSubcribeToMessages()
        {
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }

        private async void OnTicketPurchased(object r, TicketPurchasedMessage msg)
        {
            try
            {
                // Purchases are ignored while a user is logged in.
                if (!Account.Instance.IsLoggedIn)
                    await LoadLocalTickets();
            }
            catch (Exception ex) { MobileApp.Instance.LogException(ex); }
        }
    }
}
