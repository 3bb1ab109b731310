using Autofac;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.ViewModels;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.ComponentModel;
using System.IO;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class AccountDashboardView : TalvabexContentView
    {
        private readonly AccountDashboardViewModel vm;

        public AccountDashboardView() : base()
        {
            InitializeComponent();

            vm = App.Current.Container.Resolve<AccountDashboardViewModel>();
            BindingContext = vm;

            // The countdown view binds to its own child view model instead of inheriting the
            // dashboard's context.
            ShowtimeCountDownView.BindingContext = vm.CountDownViewModel;

            // When the bytes arrive later, the QrCodeImageBytes property change calls SetupQRCode
            // instead.
            if (vm.QrCodeImageBytes != null)
            {
                SetupQRCode();
            }

            vm.PropertyChanged += OnPropertyChanged;
            App.Current.SelectedThemeChanged += Current_SelectedThemeChanged;

            // A dynamic resource lets the arrow follow resource dictionary swaps, for example
            // "expandImage" collapsed or "collapseImageRed" expanded on the MCP tier.
            ExpandedRewardsImage.SetDynamicResource(Image.SourceProperty, GetArrowResource(vm.ShowAccountItems));

            WeakReferenceMessenger.Default.Register<AppLifeCycleEventMessage>(this, OnAppLifeCycleEvent);

            UpdateCountDownTimerView();
        }

        private void SetupQRCode()
        {
            if (Account.Instance.IsLoggedIn && !string.IsNullOrWhiteSpace(Account.Instance.LoyaltyID))
            {
                // The factory reads vm.QrCodeImageBytes each time it runs and wraps it in a new
                // stream, so the image can be reloaded.
                qrCodeImage.Source = ImageSource.FromStream(() => new MemoryStream(vm.QrCodeImageBytes));
                qrCodeImage.IsEnabled = true;
            }
            else
            {
                qrCodeImage.Source = null;
            }
        }

        private void Current_SelectedThemeChanged(object sender, AppTheme e)
        {
            // This is a bit of a workaround because something about the databound conditional Style in the XAML isn't getting rebuilt when the themes switch
            // so not content (including text color and image source and background color etc) isn't changing like we want since we'd have to use
            // DynamicResource hotswapping for everything and how everything has been binding works we decided not to go that route
            // instead we force the refresh on itemtemplates etc when the app theme changes (also for future proofing) to make sure the
            // UI reflects the intended style again
            // The ticketcode field was taking on mcp red when the mcp red theme was selected then not converting back to MCP blue even after switching to blue theme
            if (vm != null)
            {
                // Raising this on the view model also reaches OnPropertyChanged below, which
                // reapplies the arrow resource for the current theme.
                vm.RaisePropertyChanged(nameof(AccountDashboardViewModel.IsMCPTier));

                if (vm?.TicketShowtimes != null)
                {
                    foreach (var showtime in vm.TicketShowtimes)
                    {
                        // Each showtime raises a property named IsMCPTier so that its item
                        // template bindings on that name are evaluated again.
                        showtime.RaisePropertyChanged(nameof(AccountDashboardViewModel.IsMCPTier));
                    }
                }

                if (vm?.CountDownViewModel != null)
                {
                    vm.CountDownViewModel.RaisePropertyChanged(nameof(AccountDashboardViewModel.IsMCPTier));
                }
            }
        }

        public override void Stop()
        {
            base.Stop();

            // These must mirror the subscriptions made in the constructor; the app-level theme
            // event would otherwise keep this view reachable after it stops.
            vm.PropertyChanged -= OnPropertyChanged;
            App.Current.SelectedThemeChanged -= Current_SelectedThemeChanged;
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }

        public void SetTryAgainViewModel(ITalvabexViewModel viewModel)
        {
            this.SectionTryAgainView.BindingContext = viewModel;
        }

        protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(vm.ShowAccountItems):
                    ExpandedRewardsImage.SetDynamicResource(Image.SourceProperty, GetArrowResource(vm.ShowAccountItems));
                    break;
                case nameof(vm.QrCodeImageBytes):
                    SetupQRCode();
                    break;
                case nameof(vm.TicketShowtimes):
                    // Passing true clears the label when the list has just emptied.
                    UpdateCountDownTimerView(true);
                    break;
                case nameof(vm.IsMCPTier):
                    ExpandedRewardsImage.SetDynamicResource(Image.SourceProperty, GetArrowResource(vm.ShowAccountItems));
                    break;
            }
        }

        private string GetArrowResource(bool expanded)
        {
            var resource = expanded ? "collapseImage" : "expandImage";

            if (vm.IsMCPTier)
            {
                resource += "Red";
            }

            return resource;
        }

        private async void OnAppLifeCycleEvent(object recipient, AppLifeCycleEventMessage message)
        {
            try
            {
                switch (message.EventThatHappened)
                {
                    case AppLifeCycleEvent.OnSleep:
                        // The timer stops while the app sleeps; on resume it restarts through
                        // UpdateCountDownTimerView.
                        ShowtimeCountDownView.StopTimer();
                        break;
                    case AppLifeCycleEvent.OnResume:
                        if (vm.TriedToRefund)
                        {
                            await vm.RequestUpdate(true);
                            // The flag is cleared only after the awaited update completes, so if
                            // RequestUpdate throws, the catch below logs it and the next resume
                            // tries the refresh again.
                            vm.TriedToRefund = false;
                        }
                        else
                        {
                            UpdateCountDownTimerView();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // keep wrapped in try/catch to log the error and avoid crashing
                MobileApp.Instance.LogException(ex);
            }
        }

        private void UpdateCountDownTimerView(bool refreshUiOnStop = false)
        {
            // TicketShowtimes must be non-null here because Count is read without a check.
            if (vm.TicketShowtimes.Count > 0)
            {
                // StartTimer() should check and run even if it's already started so it triggers the initial update and starts the timer only once
                ShowtimeCountDownView.StartTimer();
            }
            else
            {
                // StopTimer() should check to make sure the timer is actually running before trying to invalidate it
                ShowtimeCountDownView.StopTimer();

                if (refreshUiOnStop)
                {
                    // after setting the targettime to null also update the label display so it actually clears
                    ShowtimeCountDownView.ResetCountDownTarget();
                    ShowtimeCountDownView.UpdateCountDownLabel();
                }
            }
        }
    }
}
