/*
 * Connects a signed-out user's expanded panel to its view model and keeps the embedded showtime
 * countdown in step with it. OnViewModelSet hands the countdown its own view model, subscribes to
 * PropertyChanged and registers for app life-cycle messages. Stop undoes both subscriptions, so
 * the two calls must come as a pair. The countdown timer runs only while ticket showtimes exist,
 * stops on sleep and is checked again on resume.
 */
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.ViewModels;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.ComponentModel;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class SignedOutUserExpandedTemplate: TalvabexContentView<SignedOutUserExpandedViewModel>
    {

        public SignedOutUserExpandedTemplate()
        {
            InitializeComponent();
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            ShowtimeCountDownView.ViewModel = ViewModel.CountDownViewModel;
            ViewModel.PropertyChanged += OnPropertyChanged;
            ShowtimeCountDownView.IsVisible = ViewModel.ShowYourTickets;
            // Property changes report only later edits, so the timer is synced here with the
            // showtimes already present.
            UpdateCountDownTimerView();
            
            WeakReferenceMessenger.Default.Register<AppLifeCycleEventMessage>(this, OnAppLifeCycleEvent);
        }

        public override void Stop()
        {
            base.Stop();
            // Without this the view model keeps a delegate to this view and still calls its
            // handlers after Stop.
            ViewModel.PropertyChanged -= OnPropertyChanged;
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }

        protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.ShowExpandedPanel):
                    // A dynamic resource key lets the icon follow later changes to the resource
                    // dictionary.
                    ToggleIconImage.SetDynamicResource(Xamarin.Forms.Image.SourceProperty, ViewModel.ShowExpandedPanel ? "collapseImage" : "expandImage");
                    break;

                case nameof(ViewModel.ShowYourTickets):
                    // The countdown starts hidden in XAML; OnViewModelSet and this change show it.
                    ShowtimeCountDownView.IsVisible = ViewModel.ShowYourTickets;
                    break;

                case nameof(ViewModel.TicketShowtimes):
                    UpdateCountDownTimerView();
                    break;
            }
        }

        void OnAppLifeCycleEvent(object r, AppLifeCycleEventMessage message)
        {
            switch (message.EventThatHappened)
            {
                case AppLifeCycleEvent.OnSleep: ShowtimeCountDownView.StopTimer(); break;
                // Resume checks the showtimes again rather than always restarting, so an empty
                // list leaves the timer stopped.
                case AppLifeCycleEvent.OnResume: UpdateCountDownTimerView(); break;
            }
        }

        private void UpdateCountDownTimerView()
        {
            // For example, one showtime starts the timer and zero stops it.
            if (ViewModel.TicketShowtimes.Count > 0)
            {
                ShowtimeCountDownView.StartTimer();
            }
            else
            {
                ShowtimeCountDownView.StopTimer();
            }
        }

        void OnCountdownViewTapped(object sender, EventArgs e)
        {
            // If the command changes ShowExpandedPanel, OnPropertyChanged swaps the toggle icon.
            ViewModel.TogglePanelCommand.Execute(null);
        }



    }
}
